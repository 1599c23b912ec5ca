using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The working part of a weapon object (and of a character's thrown weapon). Its rounds are the
/// owner's WeaponResource of the same name: the clip (rounds) and the reserve (allHavingrounds).
/// A shot spends one round of the clip and keeps to the weapon's shot speed; an emptied clip is
/// reloaded at once. A gun hits what lies first on the shooter's aim ray within the auto-fire
/// distance (the camera ray AutoFire looks along, for the player); a thrown weapon bursts there
/// and hits every damageable object of another fraction around that point.
/// </summary>
public class WeaponBase : MonoBehaviour
{
    /// <summary>
    /// In-game name, e.g. "gun" or "throwweapon"; it names the abilities and the resource.
    /// </summary>
    public string weaponName;

    public const float BURST_RADIUS = 4f;

    public Weapon.Abilities abilities { get; private set; }
    public CharacterMain ownerMain { get; private set; }

    private Action<int, int> displayAmmo;
    private float lastShotTime = -Mathf.Infinity;
    private RaycastHit[] cachedHits = new RaycastHit[32];

    private bool isThrowWeapon
    {
        get { return weaponName.ToLower() == "throwweapon"; }
    }

    /// <summary>
    /// _displayAmmo is null for a non-player: only the player's rounds are shown.
    /// </summary>
    public void Initialize(GameObject _owner, Weapon.Abilities _abilities, Action<int, int> _displayAmmo)
    {
        ownerMain = _owner.GetComponent<CharacterMain>();
        abilities = _abilities;
        displayAmmo = _displayAmmo;
        lastShotTime = -Mathf.Infinity;
        DisplayRounds();
    }

    public Weapon.WeaponResource GetWeaponResource()
    {
        return ownerMain.characterWeaponsSet.GetWeaponResource(weaponName);
    }

    public void Shoot(RootCharacterController _shooter)
    {
        Weapon.WeaponResource resource = GetWeaponResource();

        // One throw per press; a gun keeps to its shots per second.
        if (!isThrowWeapon && Time.time - lastShotTime < abilities.GetAutoFireTimeThreshHold())
        {
            return;
        }

        if (resource.rounds <= 0)
        {
            Reload();
            if (resource.rounds <= 0)
            {
                return;
            }
        }

        lastShotTime = Time.time;
        resource.rounds--;

        Ray ray = _shooter.GetAimRay();
        if (isThrowWeapon)
        {
            Burst(ray);
        }
        else
        {
            Fire(ray, _shooter.playerAiming);
        }

        AmmoChanged();

        // An emptied clip is filled at once, as far as the reserve goes.
        if (resource.rounds <= 0)
        {
            Reload();
        }

        // The player's gun has just run dry.
        if (!isThrowWeapon && ownerMain.myType == CharacterType.MainHero && resource.rounds + resource.allHavingrounds <= 0)
        {
            EventManager.Invoke(new EventManager.SimpleEvent(EventManager.SimpleEvent.EventType.ShortOfAmmo, ownerMain.gameObject));
        }
    }

    /// <summary>
    /// Fills the clip up to the clip volume from the reserve. An infinite weapon, and any weapon of
    /// a non-player, fills it without spending the reserve.
    /// </summary>
    public void Reload()
    {
        Weapon.WeaponResource resource = GetWeaponResource();
        int need = Mathf.Max(abilities.clipVol, 1) - resource.rounds;
        if (need <= 0)
        {
            return;
        }

        if (resource.isInfintyRounds || ownerMain.myType != CharacterType.MainHero)
        {
            resource.rounds += need;
        }
        else
        {
            int take = Mathf.Min(need, resource.allHavingrounds);
            resource.rounds += take;
            resource.allHavingrounds -= take;
        }

        AmmoChanged();
    }

    private void AmmoChanged()
    {
        Weapon.WeaponResource resource = GetWeaponResource();
        if (ownerMain.myType == CharacterType.MainHero)
        {
            MainInGameLogic.GetInstance().cachedGameData.SetNewRoundsValue(weaponName, resource.rounds + resource.allHavingrounds);
        }
        DisplayRounds();
    }

    private void DisplayRounds()
    {
        if (displayAmmo == null)
        {
            return;
        }
        Weapon.WeaponResource resource = GetWeaponResource();
        // -200 is the infinity marker of ReloadController.DisplayRounds.
        displayAmmo(resource.rounds, resource.isInfintyRounds && !isThrowWeapon ? -200 : resource.allHavingrounds);
    }

    /// <summary>
    /// Every bullet of the shot (shotgun pellets) hits with the accuracy of the weapon, aimed or
    /// not, times the character's accuracy. A crit comes with the weapon's crit chance; a hit on a
    /// collider named as the head is a headshot.
    /// </summary>
    private void Fire(Ray _ray, bool _aimed)
    {
        float distance = _aimed ? abilities.GetAimedAutoFireDistance() : abilities.GetNormalAutoFireDistance();
        Collider hitCollider;
        Vector3 point;
        GameObject target = FindTarget(_ray, distance, out hitCollider, out point);
        if (target == null)
        {
            return;
        }

        Dictionary<GameObject, I_ThisObjCanGetDamage> destroyables = MainInGameLogic.GetInstance().mainvariables.destroyableObjects;
        I_ThisObjCanGetDamage damageable = destroyables[target];
        if (damageable.GetMyFraction() == ownerMain.GetMyFraction())
        {
            return;
        }

        TurnMyCollider bodyPart = hitCollider.GetComponent<TurnMyCollider>();
        bool isHeadshot = bodyPart != null && bodyPart.GetShotResult().hitBodyPart.ToLower().Contains("head");
        float hitChance = (_aimed ? abilities.accuracyAimed : abilities.accuracyNorm) * ownerMain.accuracy;

        int bullets = Mathf.Max(abilities.bullits, 1);
        for (int i = 0; i < bullets; i++)
        {
            // A target that left the register (a can on its first hit) takes no more bullets.
            if (!destroyables.ContainsKey(target) || damageable.GetCurrentCharacterState() != CharacterStates.Active)
            {
                return;
            }
            if (UnityEngine.Random.value < hitChance)
            {
                bool isCrit = UnityEngine.Random.value < abilities.critChance;
                damageable.GetDamage(abilities.damage, gameObject, isHeadshot, isCrit);

                // The player's killing shot is what the last shot camera shows: from the impact
                // point back along the shot.
                if (ownerMain.myType == CharacterType.MainHero && damageable.GetCurrentCharacterState() == CharacterStates.Dead)
                {
                    MainInGameLogic.GetInstance().lastShotCamera.lastKillRay = new Ray(point, -_ray.direction);
                }
            }
        }
    }

    private void Burst(Ray _ray)
    {
        float distance = abilities.autofireDistance;
        Collider hitCollider;
        Vector3 point;
        FindTarget(_ray, distance, out hitCollider, out point);

        List<I_ThisObjCanGetDamage> hit = new List<I_ThisObjCanGetDamage>();
        foreach (KeyValuePair<GameObject, I_ThisObjCanGetDamage> pair in MainInGameLogic.GetInstance().mainvariables.destroyableObjects)
        {
            if (pair.Key == null || pair.Value.GetMyFraction() == ownerMain.GetMyFraction())
                continue;
            if ((pair.Key.transform.position - point).magnitude <= BURST_RADIUS)
                hit.Add(pair.Value);
        }
        // Damage can take objects out of the register, so it is dealt after the search.
        foreach (I_ThisObjCanGetDamage damageable in hit)
        {
            damageable.GetDamage(abilities.damage, gameObject);
            if (ownerMain.myType == CharacterType.MainHero && damageable.GetCurrentCharacterState() == CharacterStates.Dead)
            {
                MainInGameLogic.GetInstance().lastShotCamera.lastKillRay = new Ray(point, -_ray.direction);
            }
        }
    }

    /// <summary>
    /// The nearest hit along the ray that is not the owner, as AutoFire picks it: a registered
    /// damageable object, or a solid collider that hides what lies behind it. Answers the
    /// damageable root, or null; _point is where the ray stops (its end when nothing is hit).
    /// </summary>
    private GameObject FindTarget(Ray _ray, float _distance, out Collider _hitCollider, out Vector3 _point)
    {
        _hitCollider = null;
        _point = _ray.origin + _ray.direction.normalized * _distance;
        Dictionary<GameObject, I_ThisObjCanGetDamage> destroyables = MainInGameLogic.GetInstance().mainvariables.destroyableObjects;
        GameObject hitObj = null;
        float closest = Mathf.Infinity;

        int hitCount = Physics.RaycastNonAlloc(_ray, cachedHits, _distance, -5, QueryTriggerInteraction.Collide);
        for (int i = 0; i < hitCount; i++)
        {
            if (cachedHits[i].collider == null || cachedHits[i].transform.root == ownerMain.transform.root)
                continue;

            float distance = (_ray.origin - cachedHits[i].point).magnitude;
            if (distance >= closest)
                continue;

            GameObject root = cachedHits[i].transform.root.gameObject;
            if (destroyables.ContainsKey(root) || !cachedHits[i].collider.isTrigger)
            {
                closest = distance;
                hitObj = root;
                _hitCollider = cachedHits[i].collider;
                _point = cachedHits[i].point;
            }
        }

        if (hitObj == null || !destroyables.ContainsKey(hitObj))
        {
            return null;
        }
        return hitObj;
    }
}
