/*
 * Routes on-screen control input to the player. UI controls call ControllerValueChange with a
 * control type and a value, which is forwarded to the player controller or the camera and then
 * announced through OnControllerUse. It also finds the single third-person camera in the scene and
 * caches it, looks up controls by name or type through InputControllersCacher to show, enable or
 * update them, refreshes the ammo and grenade counters, and runs the first-aid heal-or-pay flow.
 * Input is dropped while controls are turned off or before a player controller has been set up.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainController : MonoBehaviour {

    public enum ControllerType
    {
        CameraRotation = 0,
        JoysticPosition = 1,
        ShootWeapon = 2,
        ChangeWeapon = 3,
        ReloadWeapon = 4,
        Aim = 5,
        Hide = 6,
        ThrowGrenade = 7,
        FreeAmmo = 8,
        FreeLife = 9,
        FirstAid = 10,
        PaintGraffity = 11
    }
    [Serializable]
	public class Container:AbstractComponentContainer{
		public GameObject sniperView;
		public GameObject AimView;
	}
	[Serializable]
	public class MiscContainer:AbstractComponentContainer{
		public GameObject distanceFarLabel;
		public Animation aimControllerAnimator;
		public GameObject snipeView;
		public GameObject crosshair;
	}
	/// <summary>
	/// Set by the first instance to wake; later instances do not replace it.
	/// </summary>
	public static MainController instance { get; protected set; }
    protected PlayerCharacterController playerControllerScript;
    GameObject mainIngameCameraObject;
    ThirdPersonCover.ThirdPersonCamera mainInGameCameraController;
    private Camera mainInGameCamera;
	public MiscContainer miscContainer;

    private bool turnControllsFlag = true;
    /// <summary>
    /// Starts as an empty delegate so it can be invoked without a null check. Listeners hear about
    /// each input that passed the guards in ControllerValueChange, after that input was applied.
    /// </summary>
    public Action<ControllerType, object> OnControllerUse = delegate (ControllerType _controllerType, object _object) { return; };
    public GameObject GetPlayer()
    {
        if (playerControllerScript == null) return null;
        return playerControllerScript.gameObject;
    }
    public PlayerCharacterController GetPlayerController ()
    {
        return playerControllerScript;
    }
    public void TurnOffControlls()
    {
        turnControllsFlag = false;
    }
    public void TurnOnControlls()
    {
        turnControllsFlag = true;
    }
    void Awake()
	{
		if(instance==null)instance = this;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// For CameraRotation and JoysticPosition the value must be a boxed Vector2, because it is
    /// unboxed with a cast; the other types ignore the value.
    /// </summary>
    public void ControllerValueChange(ControllerType _controller, object _value)
    {
        if (!turnControllsFlag) return;

        if (playerControllerScript == null) return;//whenObjectSpawned
        // Types without a case, FreeAmmo and FreeLife, do nothing here but still reach
        // OnControllerUse.
        switch (_controller)
        {
           case ControllerType.CameraRotation:
                // The camera controller field is filled only in GetPlayerCameraObject, so the
                // camera must already have been found there before rotation input arrives.
                mainInGameCameraController.SetRotateCamera((Vector2)_value);
                break;
            case ControllerType.JoysticPosition:
                playerControllerScript.SetMoveVector((Vector2) _value);
                break;
            case ControllerType.ShootWeapon:
                playerControllerScript.ShootPressed();
                break;
            case ControllerType.ChangeWeapon:
                playerControllerScript.CycleChangeWeapon(null);
                break;
            case ControllerType.Aim:
                ChangeAimMode(playerControllerScript);
                break;
            case ControllerType.ReloadWeapon:
                playerControllerScript.Reload();
                break;
            case ControllerType.Hide:
                playerControllerScript.Hide();
                break;
            case ControllerType.ThrowGrenade:
                playerControllerScript.BeginThrowGrenade();
                break;
            case ControllerType.FirstAid:
                MedKitPressed();
                break;
            case ControllerType.PaintGraffity:
                playerControllerScript.BeginPaint();
                break;
        }
        OnControllerUse(_controller, _value);
    }
    public void CameraControllerChange(Vector2 _value)
    {
        mainInGameCameraController.SetRotateCamera(_value);
    }
    GameObject GetFollowCameraAnchor(GameObject _go, bool _cameraAiming)
    {
        return null;
    }

    public Camera GetPlayerCamera_camera()
    {
        // The camera is cached after the first lookup. The lookup goes through
        // GetPlayerCameraObject, so it also fills the camera-controller field.
        if (mainInGameCamera == null)
        {
            mainInGameCamera = GetPlayerCameraObject().GetComponent<Camera>();
        }
        return mainInGameCamera;
       
    }

    public GameObject GetPlayerCameraObject()
    {
        if (mainIngameCameraObject == null)
        {
            
            ThirdPersonCover.ThirdPersonCamera[] finded = Service.MiscMethodes.FindObjectsOfTypeMatch<ThirdPersonCover.ThirdPersonCamera>(typeof(ThirdPersonCover.ThirdPersonCamera));
            // Exactly one match must be found. With none or several, the error is logged, nothing
            // is cached, and the next call searches again.
            if (finded.Length != 1)
            {
                Debug.LogError("Can't find Camera, or multiply cameras on scene", false);
            }
            else
            {
                mainIngameCameraObject = finded[0].gameObject;
                mainInGameCameraController = mainIngameCameraObject.GetComponent<ThirdPersonCover.ThirdPersonCamera>();
            }
        }
        // Refills the controller field when only the camera object was cached.
        if(mainInGameCameraController==null && mainIngameCameraObject != null)
        {
            mainInGameCameraController = mainIngameCameraObject.GetComponent<ThirdPersonCover.ThirdPersonCamera>();
        }
        return mainIngameCameraObject;
    }

    Transform GetJoystic()
    {
        Transform tran = transform.Find("InGameCanvas/Controlls/JoystickArea");
        if (tran == null) 
        {
            Debug.LogError("Can't find the Joystic", false);
            return null;
        }
        return tran;
    }

    public void TurnJoystic(bool _state)
    {
        // Zeroing the move vector first stops the player from keeping the last joystick direction
        // after the joystick is turned off.
        ControllerValueChange(ControllerType.JoysticPosition, Vector2.zero);
        GetJoystic().GetComponent<JoysticController>().SetActive(_state);
    }
    void ChangeAimMode(PlayerCharacterController _playerController)
    {
        _playerController.Aim();
    }

    /// <summary>
    /// return control object by its name
    /// </summary>
    /// <param name="_controlName"></param>
    /// <returns></returns>
	public GameObject GetController(string _controlName){
			// Searches only the direct children of InGameCanvas/Controlls, comparing names without
			// regard to case, and returns the first match or null.
			Transform parentTran = transform.Find("InGameCanvas/Controlls");
			for(int i= 0;i<parentTran.childCount;i++){
				string tempName = parentTran.GetChild(i).name.ToLower();
					if(_controlName.ToLower() == tempName){
						return parentTran.GetChild(i).gameObject;
					}
			}
			return null;
	}

    public bool GetControlActive(string _controlName)
    {
        Controller controller = GetControllerByName(_controlName);
        if (controller != null)
        {
            return controller.GetEnabled();
        }
        Debug.LogError("Control " + _controlName + " not found", true);
        return false;
    }

    /// <summary>
    /// Returns controller serching by object name
    /// </summary>
    /// <param name="_controlName"></param>
    /// <returns></returns>
    public Controller GetControllerByName(string _controlName)
    {
        Controller controller = InputControllersCacher.instance.GetControllerByName(_controlName);
        if (controller != null) return controller;
        Debug.LogError("No such controller " + _controlName, false);
        return null;
    }

    /// <summary>
    /// return controller by its type;
    /// </summary>
    /// <param name="_controllerType"></param>
    /// <returns></returns>
    public Controller GetControllerByType(MainController.ControllerType _controllerType)
    {
        Controller controller = InputControllersCacher.instance.GetControllerByType(_controllerType);
        if (controller != null) return controller;
        Debug.LogError("No such controller " + _controllerType, false);
        return null;
    }

    public void SetControllerVisibleAndAvailable(string _controlName, bool state)
    {
        Controller controller = GetControllerByName(_controlName);
        if (controller == null)
        {
            Debug.LogError(_controlName + " not found in " + this, true);
            return;
        }
        // Unlike SetControlActive, this switches the whole GameObject on or off rather than the
        // controller's enabled state.
        controller.gameObject.SetActive(state);
        Debug.Log("Control " + _controlName + " is " + state, false);
    }

    public void SetControllerVisibleAndAvailable(ControllerType _controllerType, bool state)
    {
        SetControllerVisibleAndAvailable(GetControllerStringNameByType(_controllerType), state);
    }

    public string GetControllerStringNameByType(ControllerType _controllerType)
    {
        return Defaults.ControllerTypeToString[_controllerType] ;
    }

    public int SetControlActive(string _controlName, bool _state, bool DebugState = true)
    {
        // Returns 1 when the control was found and switched, and 0 otherwise. A null lookup result
        // throws on controller.gameObject and lands in the catch.
        int foundCount = 0;
        try
        {
            Controller controller = GetControllerByName(_controlName);
            string lowercasedName = controller.gameObject.name.ToLower();
            // For the object named joystickarea, in any letter case, the move vector is zeroed
            // first so the player does not keep moving with the last input.
            if (lowercasedName == "joystickarea")
            {
                ControllerValueChange(ControllerType.JoysticPosition, Vector2.zero);
            }
            controller.SetEnabled(_state);
            foundCount++;
        }
        catch {
            Debug.LogError("Control " + _controlName + " not found", true);
        }
        if (foundCount < 1) Debug.LogError("Control " + _controlName + " not found", true);
        return foundCount;
    }

    public void RenewRoundsDiplaying()
    {
        try
        {
            CharacterMain character = GetPlayer().GetComponent<CharacterMain>();
            Weapon.WeaponResource resource = character.currentWeapon.GetWeaponResource();
            Weapon.WeaponResource grenadeResource = character.throwWeapon.GetWeaponResource();
            ReloadController reloadController = GetControllerByType(ControllerType.ReloadWeapon).GetComponent<ReloadController>();
            ThrowController throwController = GetControllerByType(ControllerType.ThrowGrenade).GetComponent<ThrowController>();
            // Infinite ammo passes -200 as the total, which is below the -100 threshold in
            // ReloadController.DisplayRounds, so the infinity icon is shown.
            if (!resource.isInfintyRounds)
            {
                reloadController.DisplayRounds(resource.rounds, resource.allHavingrounds);
            }
            else
            {
                reloadController.DisplayRounds(resource.rounds, -200);
            }
            // The grenade counter is sent both values, and ThrowController.DisplayRounds shows
            // them as one sum.
            throwController.DisplayRounds(grenadeResource.rounds, grenadeResource.allHavingrounds);
        }
        catch 
        {
            // Any failure, for example no player or no weapon yet, schedules another attempt after
            // half a second of game time, so the call keeps retrying until it succeeds.
            StartCoroutine(Extensions.WaitTime(this, 0.5f, () => RenewRoundsDiplaying(), TimeType.GameTime)) ;
        }
    }

    public void SetupPLayerController(RootCharacterController _controller)
    {
        // The as cast leaves the field null for any other controller type, and
        // ControllerValueChange then ignores all input.
        playerControllerScript = _controller as PlayerCharacterController;
    }

    public void SetAmmoVisible(bool _state)
    {
        (GetControllerByType(ControllerType.ReloadWeapon) as ReloadController).ShowRounds(_state);
    }

    //===================================================FirstAid
    private void MedKitPressed()
    {
        FirstAidController controller = GetControllerByType(ControllerType.FirstAid) as FirstAidController;
        CharacterMain character = GetPlayer().GetComponent<CharacterMain>();
        // Heals only below 90 percent of max health. With a max of 100, a health of 89 heals to
        // 100, while 90 or more does nothing and costs nothing.
        if (character.characterHealth<character.maxCharacterHealth * 0.9f)
        {
            // A med kit is spent first, and one hard-money unit only when no kits are left; either
            // way the heal restores full health.
            if (MainInGameLogic.GetInstance().cachedGameData.medKitAmount>0)
            {
                MainInGameLogic.GetInstance().cachedGameData.medKitAmount--;
                float newHealth = character.maxCharacterHealth;
                character.SetHealth(newHealth);
            }else if (MainInGameLogic.GetInstance().cachedGameData.hardMoneyAmount >= 1)
            {
                MainInGameLogic.GetInstance().cachedGameData.hardMoneyAmount--;
                float newHealth = character.maxCharacterHealth;
                character.SetHealth(newHealth);
            }
            else
            {
                // With neither available, an ad offer is shown. Its reward adds one hard-money
                // unit and calls this method again, which then spends that unit if health is still
                // below the threshold.
                Action addARewardAction = () => {
                    MainInGameLogic.GetInstance().cachedGameData.hardMoneyAmount++;
                    MedKitPressed();
                };
                OffersPanels.instance.Show(OffersPanels.instance.container.hardMoneyReceiveOfferWindowRoot, AbstractOfferPanelRoot.OfferType.Ad, addARewardAction, () => { });
            }
        }
    }
}
