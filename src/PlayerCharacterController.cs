using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's controller. It registers itself with MainController, which hands it the on-screen
/// controls: the joystick moves the character relative to the camera, the buttons shoot (through
/// MainInGameLogic.Shoot), aim, reload, change weapons, throw the grenade, paint graffiti and take
/// cover. Its weapon set is every weapon of the save but the thrown one, which it holds apart.
/// </summary>
public class PlayerCharacterController : RootCharacterController
{
    /// <summary>
    /// How far a graffiti spot may be for BeginPaint to paint it.
    /// </summary>
    public float paintDistance = 3f;

    public HideBehaviour.PossibleHiding possibleHiding { get; private set; }
    public bool isHiding { get; private set; }

    private Vector2 moveVector;
    private HideBehaviour hideBehaviour = new HideBehaviour();

    protected override void Start()
    {
        base.Start();
        MainController.instance.SetupPLayerController(this);
    }

    protected override void Update()
    {
        base.Update();

        if (!characterMain.amIInitialized)
        {
            return;
        }

        Move();
        UpdateHiding();
    }

    /// <summary>
    /// The weapon set is rebuilt from the save's resources; the thrown weapon gets its own
    /// WeaponBase on a child object, shown on the throw button. Then the first usable weapon is
    /// taken (which shows the rounds).
    /// </summary>
    protected override void OnCharacterInitialized()
    {
        List<WeaponDescription> descriptions = new List<WeaponDescription>();
        foreach (Weapon.WeaponResource resource in characterMain.characterWeaponsSet.weaponResources)
        {
            if (resource.inGameWeaponName == "throwweapon")
            {
                if (resource.isHaveAbilities)
                {
                    CreateThrowWeapon();
                }
                continue;
            }
            WeaponDescription description = new WeaponDescription();
            description.inGameWeaponName = resource.inGameWeaponName;
            descriptions.Add(description);
        }
        weaponSet = descriptions.ToArray();

        base.OnCharacterInitialized();
    }

    private void CreateThrowWeapon()
    {
        GameObject throwObject = new GameObject("throwweapon");
        throwObject.transform.SetParent(transform, false);
        WeaponBase weapon = throwObject.AddComponent<WeaponBase>();
        weapon.weaponName = "throwweapon";

        ThrowController throwController = MainController.instance.GetControllerByType(MainController.ControllerType.ThrowGrenade) as ThrowController;
        weapon.Initialize(gameObject, MainInGameLogic.GetInstance().mainvariables.weaponAbilitiesSet.GetAbilitiesByInGameName("throwweapon"), throwController.DisplayRounds);
        characterMain.throwWeapon = weapon;
    }

    /// <summary>
    /// The joystick's vector, each axis -1..1: y forward along the camera's view, x to its right.
    /// </summary>
    public void SetMoveVector(Vector2 _moveVector)
    {
        moveVector = _moveVector;
    }

    private void Move()
    {
        if (characterState != CharacterStates.Active || moveVector == Vector2.zero)
        {
            characterMotor.InputMovement(Vector3.zero);
            return;
        }

        // Moving leaves cover.
        if (isHiding)
        {
            SetHiding(false);
        }

        Transform cameraTransform = MainController.instance.GetPlayerCameraObject().transform;
        Vector3 forward = Vector3.ProjectOnPlane(cameraTransform.forward, Vector3.up).normalized;
        Vector3 right = Vector3.ProjectOnPlane(cameraTransform.right, Vector3.up).normalized;
        Vector3 direction = Vector3.ClampMagnitude(forward * moveVector.y + right * moveVector.x, 1f);

        characterMotor.InputMovement(direction);
        // Aiming keeps the body turned along the view; otherwise it turns where it walks.
        transform.rotation = Quaternion.LookRotation(playerAiming ? forward : direction.normalized);
    }

    /// <summary>
    /// The player shoots along the camera's view, where AutoFire looks.
    /// </summary>
    public override Ray GetAimRay()
    {
        Transform cameraTransform = MainController.instance.GetPlayerCameraObject().transform;
        return new Ray(cameraTransform.position, cameraTransform.forward);
    }

    /// <summary>
    /// Shoots the weapon in hand; when it has no rounds left the next usable weapon is taken.
    /// </summary>
    public void ShootPressed()
    {
        if (characterState != CharacterStates.Active || characterMain.currentWeapon == null)
        {
            return;
        }

        MainInGameLogic.GetInstance().Shoot(this);

        if (!characterMain.currentWeapon.GetWeaponResource().IsWeaponCanBeUsed())
        {
            CycleChangeWeapon(null);
        }
    }

    protected override void TakeWeaponByIndex(int _index)
    {
        base.TakeWeaponByIndex(_index);
        MainController.instance.RenewRoundsDiplaying();
    }

    /// <summary>
    /// The aim button toggles aiming.
    /// </summary>
    public void Aim()
    {
        Aim(!playerAiming);
    }

    public override void Aim(bool _state)
    {
        base.Aim(_state);
        MainController.instance.GetControllerByType(MainController.ControllerType.Aim).SetHighLighted(_state);
    }

    public void BeginThrowGrenade()
    {
        if (characterState != CharacterStates.Active || characterMain.throwWeapon == null)
        {
            return;
        }
        MainInGameLogic.GetInstance().Shoot(this, true);
    }

    /// <summary>
    /// Paints the nearest unfinished graffiti spot within paintDistance.
    /// </summary>
    public void BeginPaint()
    {
        GraffityObject nearest = null;
        float closest = paintDistance;
        foreach (GraffityObject graffity in FindObjectsOfType<GraffityObject>())
        {
            float distance = (graffity.transform.position - transform.position).magnitude;
            if (!graffity.isCompleted && distance <= closest)
            {
                closest = distance;
                nearest = graffity;
            }
        }

        if (nearest != null)
        {
            nearest.Paint();
        }
    }

    /// <summary>
    /// Takes cover where cover is possible, or leaves it.
    /// </summary>
    public void Hide()
    {
        if (isHiding)
        {
            SetHiding(false);
        }
        else if (possibleHiding != HideBehaviour.PossibleHiding.Not && characterState == CharacterStates.Active)
        {
            SetHiding(true);
        }
    }

    private void SetHiding(bool _state)
    {
        isHiding = _state;
        characterMotor.IsInCover = _state;
    }

    /// <summary>
    /// Looks for cover in front each frame; the hide button lights up while cover is possible.
    /// </summary>
    private void UpdateHiding()
    {
        HideBehaviour.PossibleHiding newPossibleHiding = hideBehaviour.FindHiding(transform);
        if (newPossibleHiding != possibleHiding)
        {
            possibleHiding = newPossibleHiding;
            MainController.instance.GetControllerByType(MainController.ControllerType.Hide).SetHighLighted(possibleHiding != HideBehaviour.PossibleHiding.Not);
        }
    }

    /// <summary>
    /// Stands up again with full health (the dead panel's revive).
    /// </summary>
    public void Revive()
    {
        TurnRegDoll(false);
        SetPlayerState(CharacterStates.Active);
        characterMain.SetHealth(characterMain.maxCharacterHealth);
    }

    /// <summary>
    /// The player's death ends the level as lost.
    /// </summary>
    public override void Die()
    {
        if (characterState == CharacterStates.Dead)
        {
            return;
        }
        base.Die();
        MainInGameLogic.GetInstance().CharacterDead();
    }
}
