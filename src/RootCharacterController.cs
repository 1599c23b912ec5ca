using System;
using System.Collections;
using ThirdPersonCover;
using UnityEngine;

/// <summary>
/// Base of the characters' controllers (player, companion, bot): the character's state, aim,
/// weapons and death. Once its CharacterMain is initialized it takes the first usable weapon of
/// its weapon set through WeaponMotorBornDestroy.
/// </summary>
public class RootCharacterController : MonoBehaviour
{
    /// <summary>
    /// The weapons this character can hold, by in-game name; index 1 of WeaponMotorBornDestroy is
    /// element 0. A bot's comes from its prefab; the player's is rebuilt from the save.
    /// </summary>
    public WeaponDescription[] weaponSet = new WeaponDescription[0];
    /// <summary>
    /// The bone weapons are held under; the character itself when not set.
    /// </summary>
    public Transform weaponBone;
    /// <summary>
    /// Height above the character's position that a bot shoots from.
    /// </summary>
    public float aimHeight = 1.3f;

    public CharacterMotor characterMotor;
    public CharacterStates characterState { get; private set; }
    public bool playerAiming { get; private set; }

    /// <summary>
    /// Raised when the character dies for good.
    /// </summary>
    public event Action OnDie;

    protected CharacterMain characterMain;
    private WeaponMotorBornDestroy weaponMotor;
    /// <summary>
    /// One-based index into weaponSet of the weapon in hand; 0 is unarmed.
    /// </summary>
    private int currentWeaponIndex;

    protected virtual void Start()
    {
        characterMain = GetComponent<CharacterMain>();
        characterMotor = GetComponent<CharacterMotor>();
        weaponMotor = new WeaponMotorBornDestroy(weaponBone != null ? weaponBone : transform);
        StartCoroutine(SetupWeapons());
    }

    protected virtual void Update()
    {
    }

    private IEnumerator SetupWeapons()
    {
        yield return new WaitUntil(() => characterMain.amIInitialized);
        OnCharacterInitialized();
    }

    /// <summary>
    /// Runs once the CharacterMain is initialized: takes the first usable weapon.
    /// </summary>
    protected virtual void OnCharacterInitialized()
    {
        CycleChangeWeapon(null);
    }

    /// <summary>
    /// Takes the named weapon, or with null the next usable weapon of the set after the one in
    /// hand (from the first, when unarmed). A weapon is usable when it is bought, in the slot and
    /// has rounds.
    /// </summary>
    public void CycleChangeWeapon(string _weaponName)
    {
        if (_weaponName != null)
        {
            TakeWeapon(_weaponName);
            return;
        }

        int count = weaponSet.Length;
        for (int step = 1; step <= count; step++)
        {
            int index = (currentWeaponIndex - 1 + step + count) % count;
            Weapon.WeaponResource resource = characterMain.characterWeaponsSet.GetWeaponResource(weaponSet[index].inGameWeaponName);
            if (resource != null && resource.IsWeaponCanBeUsed())
            {
                TakeWeaponByIndex(index + 1);
                return;
            }
        }
    }

    public void TakeWeapon(string _inGameWeaponName)
    {
        for (int i = 0; i < weaponSet.Length; i++)
        {
            if (weaponSet[i].inGameWeaponName.ToLower() == _inGameWeaponName.ToLower())
            {
                TakeWeaponByIndex(i + 1);
                return;
            }
        }
    }

    protected virtual void TakeWeaponByIndex(int _index)
    {
        currentWeaponIndex = _index;
        weaponMotor.SetActiveWeapon(weaponSet, _index, characterMain);
        if (characterMotor != null)
        {
            characterMotor.InputWeapon(_index, false);
        }
    }

    public void Reload()
    {
        if (characterMain.currentWeapon != null)
        {
            characterMain.currentWeapon.Reload();
        }
    }

    /// <summary>
    /// Aiming zooms: the aimed accuracy and distances of the weapon count, and AutoFire reaches
    /// farther.
    /// </summary>
    public virtual void Aim(bool _state)
    {
        playerAiming = _state;
        if (characterMotor != null)
        {
            characterMotor.InputAim(_state);
            characterMotor.InputZoom(_state);
        }
    }

    /// <summary>
    /// The ray a shot of this character follows. A bot shoots from its aim height toward the fire
    /// target its view gives the motor, else straight ahead.
    /// </summary>
    public virtual Ray GetAimRay()
    {
        Vector3 origin = transform.position + Vector3.up * aimHeight;
        if (characterMotor != null && characterMotor.FireTarget != Vector3.zero)
        {
            return new Ray(origin, characterMotor.FireTarget - origin);
        }
        return new Ray(origin, transform.forward);
    }

    public void SetPlayerState(CharacterStates _state)
    {
        characterState = _state;
    }

    /// <summary>
    /// With the ragdoll on, the body falls: the motor and the animator stop, and the standing colliders
    /// are off, so a fallen body stops no shot.
    /// </summary>
    public void TurnRegDoll(bool _state)
    {
        if (characterMotor != null)
        {
            characterMotor.IsAlive = !_state;
            characterMotor.InputMovement(Vector3.zero);
        }
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = !_state;
        }
        foreach (Collider part in GetComponentsInChildren<Collider>()) part.enabled = !_state;
    }

    /// <summary>
    /// Dies for good, once: the body falls, the CharacterMain reports the death, then OnDie.
    /// </summary>
    public virtual void Die()
    {
        if (characterState == CharacterStates.Dead)
        {
            return;
        }
        TurnRegDoll(true);
        SetPlayerState(CharacterStates.Dead);
        characterMain.OnCharacterDead();
        if (OnDie != null)
        {
            OnDie();
        }
    }

    /// <summary>
    /// Lies inactive for persDeadDelay seconds, then stands up with reviveHealth, unless it died
    /// meanwhile.
    /// </summary>
    public virtual IEnumerator InactiveAction(float persDeadDelay, float reviveHealth)
    {
        yield return new WaitForSeconds(persDeadDelay);
        if (characterState != CharacterStates.Inactive)
        {
            yield break;
        }
        characterMain.SetHealth(reviveHealth);
        TurnRegDoll(false);
        SetPlayerState(CharacterStates.Active);
    }
}
