using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On every character: its health, type, fraction, accuracy, weapons and ammo. Once the level's
/// logic is initialized it sets its health (a non-player's is raised with the difficulty), builds
/// its weapon resources (the player's from the save, a bot's from its controller's weapon set) and
/// registers as a damageable object, so that AutoFire and the bots can aim at it. Damage takes
/// health; at zero the controller's Die decides what happens (a companion is only knocked out).
/// </summary>
public class CharacterMain : MonoBehaviour, I_ThisObjCanGetDamage, I_GetObjectTriggerType
{
    public CharacterType myType;
    public Fraction myFraction;
    public float InitialCharacterHealth = 100f;
    public float maxCharacterHealth;
    /// <summary>
    /// Multiplies the weapon's hit chance; the first tutorial raises it to 1.4.
    /// </summary>
    public float accuracy = 1f;
    public string myWaveName;

    public bool amIInitialized;
    public WeaponBase currentWeapon;
    public WeaponBase throwWeapon;
    public Weapon.WeaponResourceSet characterWeaponsSet;
    public RootCharacterController cachedCharacterController;

    /// <summary>
    /// Raised once, when the character dies for good.
    /// </summary>
    public event Action<CharacterMain> OnDieCharacterEvent;

    private float _characterHealth;
    private HealthChange hudHealth;
    private WeaponBase lastHitWeapon;
    private bool lastHitWasHeadshot;

    /// <summary>
    /// Setting it moves the player's HUD health bar too; SetHealth also clamps it and checks for
    /// death.
    /// </summary>
    public float characterHealth
    {
        get { return _characterHealth; }
        set
        {
            _characterHealth = value;
            if (hudHealth != null)
            {
                hudHealth.SetHealthValue(_characterHealth);
            }
        }
    }

    void Start()
    {
        cachedCharacterController = GetComponent<RootCharacterController>();
        StartCoroutine(Initialize());
    }

    private IEnumerator Initialize()
    {
        yield return new WaitUntil(() => MainInGameLogic.GetInstance() != null && MainInGameLogic.GetInstance().Initialized);

        if (myType == CharacterType.MainHero)
        {
            maxCharacterHealth = InitialCharacterHealth;
            hudHealth = MainProcessLogic.GetMainInGameCanvas().GetComponentInChildren<HealthChange>(true);
            if (hudHealth != null)
            {
                hudHealth.Initialize(maxCharacterHealth);
            }
            characterWeaponsSet = BuildPlayerWeaponsSet();
        }
        else
        {
            maxCharacterHealth = MainInGameLogic.GetInstance().HealthLevelMultiplier(InitialCharacterHealth);
            characterWeaponsSet = BuildBotWeaponsSet();
        }
        characterHealth = maxCharacterHealth;

        amIInitialized = true;
        ImOn();
    }

    /// <summary>
    /// Every weapon of the save, ammo from the level's cached data. A weapon is in the slot when
    /// the briefing put it there or when it is a default weapon. The clip starts full as far as the
    /// ammo goes; an infinite weapon's clip starts full.
    /// </summary>
    private Weapon.WeaponResourceSet BuildPlayerWeaponsSet()
    {
        GameData gameData = MainProcessLogic.instance.postBox.gameData;
        IngameMoneyWeaponsData cachedData = MainInGameLogic.GetInstance().cachedGameData;
        Weapon.WeaponResourceSet set = new Weapon.WeaponResourceSet();

        foreach (KeyValuePair<string, GameData.Weapon> pair in gameData.weapons)
        {
            string inGameName = DataTransferGateway.WeaponNameTransfer(pair.Key, DataTransferGateway.TransferDirection.MenuToGame);
            Weapon.Abilities abilities = MainInGameLogic.GetInstance().mainvariables.weaponAbilitiesSet.GetAbilitiesByInGameName(inGameName, null);
            int ammo = cachedData.weaponsRounds[inGameName];

            Weapon.WeaponResource resource = new Weapon.WeaponResource();
            resource.wtypeName = (weaponnames)Enum.Parse(typeof(weaponnames), inGameName);
            resource.inGameWeaponName = inGameName;
            resource.menuWeaponName = pair.Key;
            resource.isBought = pair.Value.isBought;
            resource.isHaveAbilities = abilities != null;
            resource.isWeaponinSlot = gameData.IsWeaponInSlot(pair.Key) || (abilities != null && abilities.isDefaultWeapon);
            if (abilities != null && abilities.infiniteAmmo)
            {
                resource.rounds = abilities.clipVol;
                resource.allHavingrounds = ammo;
            }
            else
            {
                resource.rounds = abilities != null ? Mathf.Min(ammo, abilities.clipVol) : 0;
                resource.allHavingrounds = ammo - resource.rounds;
            }
            set.Add(resource);
        }
        return set;
    }

    /// <summary>
    /// A bot has the weapons of its controller's set, each with a full clip; it reloads without
    /// spending its reserve.
    /// </summary>
    private Weapon.WeaponResourceSet BuildBotWeaponsSet()
    {
        Weapon.WeaponResourceSet set = new Weapon.WeaponResourceSet();
        foreach (WeaponDescription description in cachedCharacterController.weaponSet)
        {
            string inGameName = description.inGameWeaponName.ToLower();
            Weapon.Abilities abilities = MainInGameLogic.GetInstance().mainvariables.weaponAbilitiesSet.GetAbilitiesByInGameName(inGameName, null);

            Weapon.WeaponResource resource = new Weapon.WeaponResource();
            resource.wtypeName = (weaponnames)Enum.Parse(typeof(weaponnames), inGameName);
            resource.inGameWeaponName = inGameName;
            resource.menuWeaponName = DataTransferGateway.WeaponNameTransfer(inGameName, DataTransferGateway.TransferDirection.GameToMenu);
            resource.isBought = true;
            resource.isWeaponinSlot = true;
            resource.isHaveAbilities = abilities != null;
            resource.rounds = abilities != null ? abilities.clipVol : 0;
            resource.allHavingrounds = abilities != null ? abilities.maxAmmo : 0;
            set.Add(resource);
        }
        return set;
    }

    public void SetHealth(float _health)
    {
        characterHealth = Mathf.Clamp(_health, 0f, maxCharacterHealth);

        if (characterHealth <= 0f && GetCurrentCharacterState() == CharacterStates.Active)
        {
            cachedCharacterController.Die();
        }
    }

    public void AddHealth(float _health)
    {
        SetHealth(characterHealth + _health);
    }

    /// <summary>
    /// Called by the controller when the character dies for good: counts the player's kill toward
    /// the level's objectives, raises OnDieCharacterEvent, and reports a non-player's death to the
    /// EventManager, whose body counter counts the foes.
    /// </summary>
    public void OnCharacterDead()
    {
        CountKill();

        if (OnDieCharacterEvent != null)
        {
            OnDieCharacterEvent(this);
        }

        if (myType != CharacterType.MainHero)
        {
            EventManager.Invoke(new EventManager.SimpleEvent(EventManager.SimpleEvent.EventType.NPC_Death, gameObject));
        }
    }

    private void CountKill()
    {
        if (myFraction != Fraction.Foe || lastHitWeapon == null || lastHitWeapon.ownerMain.myType != CharacterType.MainHero)
        {
            return;
        }

        MainInGameLogic.Achievements achievements = MainInGameLogic.GetInstance().mainAchievements;
        achievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.DoKills);

        if (lastHitWasHeadshot)
        {
            achievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.DoHeadshots);
        }

        switch (lastHitWeapon.abilities.weaponCategory)
        {
            case WeaponObject.weaponCategory.throwWeapon:
                achievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.ExplodeEnemy);
                break;
            case WeaponObject.weaponCategory.secondary:
                achievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.KillWithGun);
                break;
            case WeaponObject.weaponCategory.main:
                achievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.KillWithMG);
                break;
        }

        PlayerCharacterController player = lastHitWeapon.ownerMain.GetComponent<PlayerCharacterController>();
        if (player != null && player.isHiding)
        {
            achievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.KillFromHide);
        }
    }

    #region I_ThisObjCanGetDamage

    public Vector3 GetCenterOfMass()
    {
        return transform.position;
    }

    public Rigidbody GetActualRigidBody()
    {
        return GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Sender is the weapon object that hit. A headshot or a crit deals double damage.
    /// </summary>
    public void GetDamage(float _damage, GameObject Sender, bool isHeadshot = false, bool isCrit = false)
    {
        if (!amIInitialized || GetCurrentCharacterState() != CharacterStates.Active)
        {
            return;
        }

        lastHitWeapon = Sender != null ? Sender.GetComponent<WeaponBase>() : null;
        lastHitWasHeadshot = isHeadshot;

        if (isHeadshot || isCrit)
        {
            _damage *= 2f;
        }
        SetHealth(characterHealth - _damage);
    }

    public Fraction GetMyFraction()
    {
        return myFraction;
    }

    public MonoBehaviour GetScript()
    {
        return this;
    }

    public void OnEnable()
    {
        if (amIInitialized)
        {
            ImOn();
        }
    }

    public void OnDisable()
    {
        ImOff();
    }

    public void OnDestroy()
    {
        ImOff();
    }

    public CharacterStates GetCurrentCharacterState()
    {
        return cachedCharacterController.characterState;
    }

    #endregion

    /// <summary>
    /// What an event zone (EventTrigger) sees entering: the player, else the character's fraction.
    /// </summary>
    public ObjectTriggerType GetTriggerType()
    {
        if (myType == CharacterType.MainHero)
        {
            return ObjectTriggerType.MainHero;
        }
        switch (myFraction)
        {
            case Fraction.Friendly: return ObjectTriggerType.Friendly;
            case Fraction.Foe: return ObjectTriggerType.Foe;
            case Fraction.Neutral: return ObjectTriggerType.Neutral;
        }
        return ObjectTriggerType.none;
    }

    /// <summary>
    /// Runs only once the character is initialized, so the level's logic is there.
    /// </summary>
    private void ImOn()
    {
        MainInGameLogic.GetInstance().mainvariables.destroyableObjects[gameObject] = this;
    }

    private void ImOff()
    {
        if (MainInGameLogic.GetInstance() != null && MainInGameLogic.GetInstance().mainvariables != null)
        {
            MainInGameLogic.GetInstance().mainvariables.destroyableObjects.Remove(gameObject);
        }
    }
}
