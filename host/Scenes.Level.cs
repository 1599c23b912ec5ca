// The level scenes: level_1001 .. level_1003. Common to every level: the resources the code loads by path (on the
// ResourceManager), MainInGameLogic, EventManager, "Main" (MainController) with its "InGameCanvas" (controls, HUD,
// pause menu, messages, modal window), the player "Player" with its camera "PlayerCamera", and a cover box "Cover".
using System;
using ThirdPersonCover;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>In-game names of the weapons a character holds (weaponprefabs/name); gun1 is the golden gun.</summary>
	static readonly string[] WeaponPrefabNames = { "gun", "gun1", "silencer", "tes9", "uzi", "m16", "ak47", "rifle", "shotgun", "sniperrifle", "rocketlauncher" };

	/// <summary>
	/// Each of the three names is registered with a builder that passes that same name on to Level,
	/// so loading level_1002 builds the common objects and then runs WavesContent for level_1002.
	/// </summary>
	static void RegisterLevels()
	{
		foreach (string level in new[] { "level_1001", "level_1002", "level_1003" })
		{
			// A local copy on each pass, so each lambda holds its own name rather than one shared
			// variable.
			string name = level;
			SceneManager.Register(name, () => Level(name));
		}
	}

	/// <summary>
	/// The steps run in dependency order: levelResources is set before LevelResources fills it, and
	/// Player comes before PlayerCamera, which targets the player's CharacterMotor.
	/// </summary>
	static void Level(string levelName)
	{
		// AddResource walks levelResources.resourceItems, so this assignment must come before
		// LevelResources; while it is unset, the first AddResource would throw a
		// NullReferenceException.
		levelResources = Root("ResourceManager", null, typeof(ResourceManager)).GetComponent<ResourceManager>();
		LevelResources();
		// GameHost.Click selects the tapped object through EventSystem.current and builds its
		// PointerEventData from it, so the level needs an EventSystem of its own.
		Root("EventSystem", null, typeof(EventSystem));
		new GameObject("MainInGameLogic").AddComponent<MainInGameLogic>();
		new GameObject("EventManager").AddComponent<EventManager>();
		Root(Defaults.MainObjectName, InGameCanvas, typeof(MainController));
		GameObject player = Player();
		PlayerCamera(player);

		// A 1.5 x 2 x 1 box centred at (3.75, 1, 0) spans x 3 to 4.5 and y 0 to 2, so it stands on
		// the ground to the player's right and is as tall as the player's 2-unit body.
		GameObject cover = new GameObject("Cover");
		cover.transform.position = new Vector3(3.75f, 1f, 0f);
		cover.transform.localScale = new Vector3(1.5f, 2f, 1f);
		cover.AddComponent<BoxCollider>();

		WavesContent(levelName);
	}

	/// <summary>The level's ResourceManager (its Awake runs once the scene is built).</summary>
	static ResourceManager levelResources;

	/// <summary>Puts an asset into the level's ResourceManager tree under a path such as "gui/panels/deadpanel".</summary>
	static void AddResource(string path, UnityEngine.Object asset)
	{
		// Every part but the last names a node, which is created if missing, and the last part
		// names the leaf: "gui/panels/deadpanel" gives gui, panels and deadpanel, so gui and
		// panels are found or added and deadpanel goes under panels.
		ResourceManager.ResourceUnorderedItem node = levelResources.resourceItems;
		// Paths are stored lowercased, so "Prefabs/misc" becomes prefabs/misc and
		// InGameConnectionErrorWindowPrefab is kept as ingameconnectionerrorwindowprefab.
		string[] parts = path.ToLower().Split('/');
		for (int i = 0; i < parts.Length - 1; i++)
		{
			// Matching an existing node keeps one shared gui/panels node for the dead, connection
			// error and level complete panels, instead of three siblings with the same name.
			ResourceManager.ResourceUnorderedItem next = node.resourceList.Find(item => item.resourceName == parts[i]);
			if (next == null)
			{
				next = new ResourceManager.ResourceUnorderedItem(parts[i], null);
				node.resourceList.Add(next);
			}
			node = next;
		}
		// Adding the same path twice leaves a single leaf, which holds the last asset.
		node.resourceList.RemoveAll(item => item.resourceName == parts[parts.Length - 1]);
		node.resourceList.Add(new ResourceManager.ResourceUnorderedItem(parts[parts.Length - 1], asset));
	}

	static void LevelResources()
	{
		GameObject lastShot = StandIn.NewPrefab("lastshotcamera");
		lastShot.AddComponent<Camera>();
		lastShot.AddComponent<LastShotCamera>();
		AddResource("Prefabs/misc/lastshotcamera", lastShot);

		// One prefab per WeaponPrefabNames entry goes under weaponprefabs/, eleven in all, each
		// with a Gun and a WeaponBase.
		foreach (string weaponName in WeaponPrefabNames)
		{
			GameObject weapon = StandIn.NewPrefab(weaponName);
			weapon.AddComponent<Gun>();
			// TrimEnd strips trailing '1's, so gun1's WeaponBase is named "gun" like the plain gun
			// while its path stays weaponprefabs/gun1; no other name in the list ends in 1.
			weapon.AddComponent<WeaponBase>().weaponName = weaponName.TrimEnd('1');
			AddResource("weaponprefabs/" + weaponName, weapon);
		}

		AddResource("gui/controls/hide/active", new Sprite { name = "active" });
		// Sixteen numbered icons, achievementicons/1 to achievementicons/16, followed by the "ok"
		// icon.
		for (int i = 1; i <= 16; i++)
			AddResource("achievementIcons/" + i, new Sprite { name = i.ToString() });
		AddResource("achievementIcons/ok", new Sprite { name = "ok" });

		GameObject dead = Prefab("deadpanel", typeof(DeadPanel));
		// The Revive button is kept in reviveButton as well as wired to ReviveButton; Replay is
		// only wired and has no field.
		dead.GetComponent<DeadPanel>().reviveButton = OnClick(UI(dead, "Revive", typeof(Image), typeof(Button)).GetComponent<Button>(), dead.GetComponent<DeadPanel>(), "ReviveButton");
		OnClick(UI(dead, "Replay", typeof(Image), typeof(Button)).GetComponent<Button>(), dead.GetComponent<DeadPanel>(), "ReplayButton");
		AddResource("gui/panels/deadpanel", dead);

		GameObject connection = Prefab("InGameConnectionErrorWindowPrefab", typeof(InGameConnectionErrorWindowScript));
		// The connection window's message Text is given to the component directly; its Repeat and
		// Cancel buttons are reached only through their onClick.
		connection.GetComponent<InGameConnectionErrorWindowScript>().text = UI(connection, "Text", typeof(Text)).GetComponent<Text>();
		OnClick(UI(connection, "Repeat", typeof(Image), typeof(Button)).GetComponent<Button>(), connection.GetComponent<InGameConnectionErrorWindowScript>(), "Repeat");
		OnClick(UI(connection, "Cancel", typeof(Image), typeof(Button)).GetComponent<Button>(), connection.GetComponent<InGameConnectionErrorWindowScript>(), "Cancel");
		AddResource("gui/panels/InGameConnectionErrorWindowPrefab", connection);

		AddResource("gui/panels/LevelCompletePanel", LevelCompletePanel());
	}

	/// <summary>Three objective rows and the last row for the coins picked up in the level.</summary>
	static GameObject LevelCompletePanel()
	{
		// The four arrays run in parallel and share one index: row i's Text, Progress, Amount and
		// Icon children fill Achieve[i], AchieveProgressText[i], AchieveAmount[i] and
		// AchieveIcons[i]; rows 0 to 2 are the objectives and row 3 is the coins.
		GameObject panel = Prefab("LevelCompletePanel", typeof(LevelCompleteModalPanel));
		LevelCompleteModalPanel complete = panel.GetComponent<LevelCompleteModalPanel>();
		GameObject rootPanel = UI(panel, "RootPanel", typeof(Animator));
		const int rows = 4;
		complete.Achieve = new Text[rows];
		complete.AchieveProgressText = new Text[rows];
		complete.AchieveAmount = new Text[rows];
		complete.AchieveIcons = new Image[rows];
		for (int i = 0; i < rows; i++)
		{
			GameObject row = UI(rootPanel, "Achieve" + i);
			complete.Achieve[i] = UI(row, "Text", typeof(Text)).GetComponent<Text>();
			complete.AchieveProgressText[i] = UI(row, "Progress", typeof(Text)).GetComponent<Text>();
			complete.AchieveAmount[i] = UI(row, "Amount", typeof(Text)).GetComponent<Text>();
			complete.AchieveIcons[i] = UI(row, "Icon", typeof(Image)).GetComponent<Image>();
		}
		complete.moneyTotal = UI(rootPanel, "MoneyTotal", typeof(Text)).GetComponent<Text>();
		// Each button is stored in its field and also wired to the panel method of the same name,
		// so GameHost.Call can reach those methods only while that button is active and
		// interactable.
		complete.doubleButton = OnClick(UI(rootPanel, "DoubleButton", typeof(Image), typeof(Button)).GetComponent<Button>(), complete, "DoubleButton");
		complete.replayButton = OnClick(UI(rootPanel, "ReplayButton", typeof(Image), typeof(Button)).GetComponent<Button>(), complete, "ReplayButton");
		complete.continueButton = OnClick(UI(rootPanel, "ContinueButton", typeof(Image), typeof(Button)).GetComponent<Button>(), complete, "ContinueButton");
		// Runs after the explicit assignments; bonusPanel, switched off below, is not assigned in
		// this method, so that call depends on this one running first.
		Wire(complete, rootPanel, 1);
		// Shown only when the bonus is earned.
		complete.bonusPanel.SetActive(false);
		return panel;
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = StandIn.NewPrefab(name);
		prefab.AddComponent<RectTransform>();
		foreach (Type type in components)
			prefab.AddComponent(type);
		return prefab;
	}

	/// <summary>A UI child with its components.</summary>
	static GameObject UI(GameObject parent, string name, params Type[] components)
	{
		GameObject child = Child(parent, name);
		foreach (Type type in components)
			child.AddComponent(type);
		return child;
	}

	/// <summary>
	/// Needs a child whose transform is a RectTransform, because the cast below throws
	/// InvalidCastException otherwise; size and position are in the parent's units.
	/// </summary>
	static GameObject UI(GameObject parent, string name, Vector2 position, Vector2 size, params Type[] components)
	{
		GameObject child = UI(parent, name, components);
		RectTransform rect = (RectTransform)child.transform;
		rect.sizeDelta = size;
		rect.localPosition = position;
		return child;
	}

	/// <summary>The canvas spans the 1280x720 screen with its corner at the origin, so canvas units are screen pixels.</summary>
	static void InGameCanvas(GameObject main)
	{
		// Placing the 1280x720 canvas at (640, 360) puts its centre mid-screen, so a child at
		// local (0, 0) sits at screen (640, 360).
		GameObject canvas = UI(main, Defaults.InGameCanvasName, new Vector2(640, 360), new Vector2(1280, 720),
			typeof(Canvas), typeof(CanvasScaler), typeof(AudioSource), typeof(InGameMenuElementsLogic), typeof(GameMenuView));
		canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);

		// Controls must be built before PauseMenu, which looks up the "Controlls" child by that
		// exact spelling.
		Controls(UI(canvas, "Controlls", Vector2.zero, new Vector2(1280, 720)));
		Hud(UI(canvas, "HUD", Vector2.zero, new Vector2(1280, 720)));
		PauseMenu(canvas);
		// The map's centre at local (540, 280) is screen (1180, 640), so its 160-pixel square
		// fills x 1100 to 1260 and y 560 to 720, the top right corner.
		GameObject map = UI(canvas, "Map", new Vector2(540, 280), new Vector2(160, 160), typeof(Image), typeof(IngameMap));
		map.GetComponent<IngameMap>().bigMap = UI(map, "BigMap", typeof(Image));
		map.GetComponent<IngameMap>().bigMap.SetActive(false);

		GameObject flyPrefab = Prefab("FlyMessage", typeof(Text), typeof(Animator), typeof(FlyMessage));
		GameObject fly = UI(canvas, Defaults.CanvasHUDFlyingInfo, typeof(FlyHUDMessageDispatcher));
		// The dispatcher receives the FlyMessage prefab, which is kept outside the canvas.
		fly.GetComponent<FlyHUDMessageDispatcher>().FlyMessagePrefab = flyPrefab;
		GameObject popUp = UI(canvas, "PopUpMessage", typeof(Text), typeof(Animator), typeof(PopUpMessage));
		popUp.GetComponent<PopUpMessage>().txtComponent = popUp.GetComponent<Text>();
		Wire(popUp.GetComponent<PopUpMessage>(), popUp, 1);
		popUp.SetActive(false);

		GameObject modal = UI(canvas, "InGameGUIModalWindow", typeof(InGameGUIModalWindow));
		Wire(modal.GetComponent<InGameGUIModalWindow>(), modal, 1);
		// modalPanelObject and modalPanelBackground are not assigned in this method, so hiding
		// them must follow Wire.
		modal.GetComponent<InGameGUIModalWindow>().modalPanelObject.SetActive(false);
		modal.GetComponent<InGameGUIModalWindow>().modalPanelBackground.SetActive(false);

		// Wired last, once the controls, HUD, pause menu, map and messages all sit under the
		// canvas.
		Wire(canvas.GetComponent<InGameMenuElementsLogic>(), canvas, 1);
	}

	/// <summary>The named controls MainController and InputControllersCacher look up (Defaults.ControllerTypeToString).</summary>
	static void Controls(GameObject controls)
	{
		// The two 640x720 areas split the screen: AreaControl at local x 320 covers screen x 640
		// to 1280 for camera rotation, and JoystickArea at x -320 covers x 0 to 640.
		UI(controls, "AreaControl", new Vector2(320, 0), new Vector2(640, 720), typeof(Image), typeof(CameraRotateController));
		GameObject joystick = UI(controls, "JoystickArea", new Vector2(-320, 0), new Vector2(640, 720), typeof(Image), typeof(JoysticController));
		GameObject joystickBody = UI(joystick, "JoysticBody", Vector2.zero, new Vector2(200, 200), typeof(Image));
		UI(joystickBody, "JoysticButton", Vector2.zero, new Vector2(100, 100), typeof(Image));
		joystickBody.SetActive(false);

		UI(controls, "FireControl", new Vector2(500, -200), new Vector2(160, 160), typeof(Image), typeof(ActionController));
		UI(controls, "ChangeWeapon", new Vector2(500, 250), new Vector2(120, 120), typeof(Image), typeof(ChangeWpnController));

		// The reload button's rounds Text and infinity icon go into its componentContainer; the
		// weapon icon child is created but nothing keeps a reference to it.
		GameObject reload = UI(controls, "Reload", new Vector2(350, 250), new Vector2(120, 120), typeof(Image), typeof(ReloadController));
		ReloadController.Container rounds = reload.GetComponent<ReloadController>().componentContainer;
		rounds.roundsTextComp = UI(reload, "Text", typeof(Text)).GetComponent<Text>();
		rounds.infinityIcon = UI(reload, "InfinityIcon", typeof(Image)).GetComponent<Image>();
		UI(reload, "WeaponIcon", typeof(Image));

		UI(controls, "Aim", new Vector2(350, -250), new Vector2(120, 120), typeof(Image), typeof(AimController));
		UI(controls, "Hide", new Vector2(200, -250), new Vector2(120, 120), typeof(Image), typeof(HideController));
		GameObject throwButton = UI(controls, "Throw", new Vector2(500, -50), new Vector2(120, 120), typeof(Image), typeof(ThrowController));
		UI(throwButton, "Text", typeof(Text));

		GameObject medKit = UI(controls, "MedKit", new Vector2(-500, 250), new Vector2(120, 120), typeof(Image), typeof(FirstAidController));
		FirstAidController.Container medKits = medKit.GetComponent<FirstAidController>().container;
		medKits.medkitAmountComponent = UI(medKit, "Text", typeof(Text)).GetComponent<Text>();
		medKits.gold = UI(medKit, "Gold", typeof(Image));
		medKits.insufficientGold = UI(medKit, "InsufficientGold", typeof(Image));

		GameObject graffity = UI(controls, "Graffity", new Vector2(200, -50), new Vector2(120, 120), typeof(Image), typeof(Animation), typeof(GraffityController));
		UI(graffity, "Text", typeof(Text));
	}

	/// <summary>Health bar, crosshair, the low-ammo sign (its free ammo offer) and objectives (switched with the controls).</summary>
	static void Hud(GameObject hud)
	{
		// Local (-440, 320) under the HUD is screen (200, 680), so the 300x30 bar spans x 50 to
		// 350 near the top left.
		UI(hud, "Health", new Vector2(-440, 320), new Vector2(300, 30), typeof(Image), typeof(HealthChange));
		UI(hud, "AimMarker", Vector2.zero, new Vector2(40, 40), typeof(Image), typeof(AimMarker));
		UI(hud, "LowAmmo", new Vector2(350, 160), new Vector2(80, 40), typeof(Image), typeof(LowAmmo));
		UI(hud, "OnScreenAchievementsRoot", new Vector2(-500, 150), new Vector2(200, 200), typeof(OnScreenAchievementsRoot));
	}

	/// <summary>GameMenuView's pause button, menu screen (replay, to the map) and settings screen.</summary>
	static void PauseMenu(GameObject canvas)
	{
		// Each screen object is created and stored before buttons are put under it, and
		// gameMenuScreen is hidden only after its Replay, ToMap and Settings buttons exist.
		GameMenuView view = canvas.GetComponent<GameMenuView>();
		InGameMenuElementsLogic menu = canvas.GetComponent<InGameMenuElementsLogic>();
		view.pauseButton = OnClick(UI(canvas, "PauseButton", typeof(Image), typeof(Button)).GetComponent<Button>(), view, "menuButtonPressed");
		view.gameMenuScreen = UI(canvas, "GameMenu", Vector2.zero, new Vector2(1280, 720), typeof(Image), typeof(Animator));
		OnClick(UI(view.gameMenuScreen, "Replay", typeof(Image), typeof(Button)).GetComponent<Button>(), menu, "OnReplayPressed");
		OnClick(UI(view.gameMenuScreen, "ToMap", typeof(Image), typeof(Button)).GetComponent<Button>(), view, "toMainMenuPressed");
		view.settingsButton = OnClick(UI(view.gameMenuScreen, "Settings", typeof(Image), typeof(Button)).GetComponent<Button>(), view, "settingsButtonPressed");
		view.backButton = OnClick(UI(canvas, "BackButton", typeof(Image), typeof(Button)).GetComponent<Button>(), view, "backButtonPressed");
		view.gameMenuScreen.SetActive(false);
		view.settingsScreen = UI(canvas, "SettingsScrollView", Vector2.zero, new Vector2(1280, 720), typeof(Image), typeof(Animator));
		view.settingsScreen.SetActive(false);
		// transform.Find returns null if InGameCanvas has not yet built "Controlls", and
		// .gameObject would then throw.
		view.gameScreen = canvas.transform.Find("Controlls").gameObject;
		Wire(view, canvas, 1);
		// loading is not assigned in this method, so this line needs the Wire call before it.
		view.loading.SetActive(false);
	}

	/// <summary>The player at the origin, facing +z, with a body collider and the bones the weapon and IK use.</summary>
	static GameObject Player()
	{
		// Made inactive so that, as in Unity, the components added below do not run Awake or
		// OnEnable until SetActive(true); by then the IK bones, weapon bone and motor are all set.
		GameObject player = new GameObject("Player");
		player.SetActive(false);
		GameObject body = new GameObject("Body");
		body.transform.SetParent(player.transform, false);
		body.transform.localPosition = new Vector3(0, 1, 0);
		// The body sits at local y 1 with a height of 2, so it spans y 0 to 2 up from the player's
		// feet at the origin.
		body.transform.localScale = new Vector3(0.6f, 2f, 0.6f);
		body.AddComponent<BoxCollider>();
		// The right hand takes the name in Defaults.handBone; the same transform serves as the
		// IK's right hand and as the controller's weapon bone.
		GameObject hand = new GameObject(Defaults.handBone);
		hand.transform.SetParent(body.transform, false);
		GameObject leftHand = new GameObject("mixamorig:LeftHand");
		leftHand.transform.SetParent(body.transform, false);
		GameObject sight = new GameObject("Sight");
		sight.transform.SetParent(body.transform, false);

		CharacterMain main = player.AddComponent<CharacterMain>();
		main.myType = CharacterType.MainHero;
		main.myFraction = Fraction.Friendly;
		CharacterMotor motor = player.AddComponent<CharacterMotor>();
		motor.IK.RightHand = hand.transform;
		motor.IK.LeftHand = leftHand.transform;
		motor.IK.Sight = sight.transform;
		motor.IK.HitBone = body.transform;
		PlayerCharacterController controller = player.AddComponent<PlayerCharacterController>();
		controller.weaponBone = hand.transform;
		controller.characterMotor = motor;
		player.AddComponent<AutoFire>();
		player.SetActive(true);
		return player;
	}

	static void PlayerCamera(GameObject player)
	{
		GameObject cameraObject = new GameObject("PlayerCamera");
		// Inactive for the same reason as the player: Target and the default state are set before
		// the camera's components run.
		cameraObject.SetActive(false);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<AudioListener>();
		ThirdPersonCamera camera = cameraObject.AddComponent<ThirdPersonCamera>();
		camera.Target = player.GetComponent<CharacterMotor>();
		// The start position set below, (0.5, 1.6, -3), equals this pivot plus this offset when
		// the player stands at the origin.
		camera.States.Default.Pivot = new Vector3(0, 1.6f, 0);
		camera.States.Default.Offset = new Vector3(0.5f, 0, -3f);
		cameraObject.AddComponent<CameraFoVService>();
		cameraObject.transform.position = new Vector3(0.5f, 1.6f, -3f);
		cameraObject.SetActive(true);
	}
}
