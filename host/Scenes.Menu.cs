// The EntryPoint and MainMenu scenes.
using MainMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// One root carries the main process logic and its services; the service canvas and the
	/// VideoPlayer follow.
	/// </summary>
	static void EntryPoint()
	{
		Root("MainProcessLogic", null, typeof(MainProcessLogic), typeof(InAppManager), typeof(BundleLoader), typeof(OpenMainMenuMap), typeof(Monetization), typeof(AmbientAudio), typeof(CountryLocationSevice));
		Root("ServiceCanvas", ServiceCanvasContent, typeof(ServiceCanvas));
		// VideoPlayer's static constructor hooks the scene loads once a process; a start after another in the same
		// process (tests) hooks again, as a new process would.
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(VideoPlayer).TypeHandle);
		// Removing before adding leaves exactly one subscription whether or not the class
		// constructor has already hooked OnSceneLoaded, so each load reaches it once.
		SceneManager.sceneLoaded -= VideoPlayer.OnSceneLoaded;
		SceneManager.sceneLoaded += VideoPlayer.OnSceneLoaded;
		Root("VideoPlayer", null, typeof(VideoPlayer));
	}

	/// <summary>The loading screen with its hints, the message boxes, the network error window and the offer panels.</summary>
	static void ServiceCanvasContent(GameObject canvas)
	{
		LoadingScreen loading = Add<LoadingScreen>(canvas, "LoadingScreen");
		loading.container.hintText = new[] { "hint1", "hint2", "hint3" };
		loading.container.hintSptrites = new[] { new Sprite { name = "hint" } };
		canvas.GetComponent<ServiceCanvas>().container = new ServiceCanvas.Container { loadingScreen = loading };

		InfoMessageBox info = Add<InfoMessageBox>(canvas, "InfoMessageBox");
		// okButton is filled by Wire inside Add; that button is wired to Close and its GameObject
		// is stored as OkButton, all before the box is hidden.
		info.container.OkButton = OnClick(info.okButton, info, "Close").gameObject;
		info.gameObject.SetActive(false);
		TalkingMessageBox talking = Add<TalkingMessageBox>(canvas, "TalkingMessageBox");
		OnClick(talking.okButton, talking, "Close");
		talking.gameObject.SetActive(false);

		NetworkErrorModalWindow network = Child(canvas, "NetworkErrorModalWindow").AddComponent<NetworkErrorModalWindow>();
		network.title = Label(network.gameObject, "title");
		network.buttons = new[] { LabelledButton(network.gameObject, "again"), LabelledButton(network.gameObject, "back") };
		Wire(network, network.gameObject, 2);
		// modalPanelObject and modalPanelBackground come from the Wire call above.
		network.modalPanelObject.SetActive(false);
		network.modalPanelBackground.SetActive(false);
		OffersPanelsContent(canvas);
	}

	static void MainMenu()
	{
		Root("EventSystem", null, typeof(EventSystem));
		Root("MainMenu", MainMenuContent, typeof(MainMenuView));
	}

	/// <summary>The menu's panels (each a child named after the view's field), the level cards and the tutorial's
	/// buttons; the market's, briefing's, gang's and loot boxes' contents come from MarketContent.</summary>
	static void MainMenuContent(GameObject root)
	{
		// MarketContent runs first because it creates view.container, which screens refers to
		// below.
		MarketContent(root);
		MainMenuView view = root.GetComponent<MainMenuView>();
		// The objectives' icons, by the names AchievementSprite asks for, on the scene's ResourceManager.
		ResourceManager.ResourceUnorderedItem icons = new ResourceManager.ResourceUnorderedItem("achievementIcons", null);
		foreach (string icon in new[] { "ok", "1", "2", "3", "4", "5", "6", "7", "8", "10", "11", "12", "13", "14", "15", "16" })
			icons.resourceList.Add(new ResourceManager.ResourceUnorderedItem(icon, new Sprite { name = icon }));
		// With includeInactive set to true, this finds the ResourceManager that MarketContent put
		// on the "ResourceManager" child, so weapon icons and objective icons share one manager.
		root.GetComponentInChildren<ResourceManager>(true).resourceItems.resourceList.Add(icons);
		view.marketButton = Add<Button>(root, "marketButton");
		Add<Outline>(view.marketButton.gameObject, "Outline");
		Add<MainMenuModalWindow>(root, "MainMenuModalWindow");
		// loadingScreenPrefab is a prefab, separate from the ServiceCanvas's LoadingScreen.
		view.loadingResourcesContainer = new MainMenuView.LoadingResourcesContainer { loadingScreenPrefab = StandIn.NewPrefab("LoadingScreen").AddComponent<LoadingScreen>() };
		MainMenuView.Container screens = view.container;

		screens.mainScreen = Panel<MainScreenPanelRoot>(root, "mainScreen").gameObject;
		view.settingsScreen = Panel<SettingsScreenPanelRoot>(root, "settingsScreen").gameObject;
		Label(view.settingsScreen, "title").key = "settings";
		screens.energyPanel = Child(root, "energyPanel");
		Label(screens.energyPanel, "title").key = "energy";
		// The energy button is stored as a GameObject, wired to energyBuyPressed and given a
		// MaterialButton, all before its panel is hidden.
		view.energyBuyButton = OnClick(Add<Button>(screens.energyPanel, "energyBuyButton"), view, "energyBuyPressed").gameObject;
		view.energyBuyButton.AddComponent<MaterialUI.MaterialButton>();
		screens.energyPanel.SetActive(false);

		CampaignSelectionPanelRoot campaigns = Panel<CampaignSelectionPanelRoot>(root, "campaignSelectionPanel");
		screens.campaignSelectionPanel = campaigns.gameObject;
		// rootElementTransform comes from Wire inside Panel; the snap's page changes go to
		// OnCurrentPageChange.
		HorizontalScrollSnap snap = campaigns.container.rootElementTransform.gameObject.AddComponent<HorizontalScrollSnap>();
		snap.OnSelectionPageChangedEvent.AddListener(campaigns.OnCurrentPageChange);
		OnClick(campaigns.container.startButton, campaigns, "OnStartPressed");
		// Two campaign cards, Campaign1 and Campaign2, go under the scroll root, each with its
		// percent Texts and its vs and LockPanel children.
		for (int i = 1; i <= 2; i++)
		{
			GameObject card = Child(campaigns.container.rootElementTransform.gameObject, "Campaign" + i);
			Child(card, "OurPercent").AddComponent<Text>();
			Child(card, "OppositePercent").AddComponent<Text>();
			Child(card, "vs");
			Child(card, "LockPanel");
			card.AddComponent<CampaignElement>().container = new CampaignElement.Container();
		}

		LevelSelectionPanelRoot levels = Panel<LevelSelectionPanelRoot>(root, "levelSelectionPanel");
		screens.levelSelectionPanel = levels.gameObject;
		levels.container.levelCardPrefab = LevelCard("LevelCard");
		// The tutorial goes through every card of the panel as a LevelElement, the "under construction" ones too.
		levels.container.underConstrutionPrefab = LevelCard("UnderConstruction");

		BriefingScreenPanelRoot briefing = Panel<BriefingScreenPanelRoot>(root, "briefingScreen");
		screens.briefingScreen = view.briefingScreen = briefing.gameObject;
		OnClick(briefing.container.startButton, briefing, "PlayPressed");
		// Stars star0 to star2 are made here, then objectiveIcon0 to 2 with objectiveText0 to 2 as
		// the three objective rows.
		briefing.container.stars = Images(briefing.gameObject, "star", 3);
		briefing.container.filledStar = new Sprite { name = "filledStar" };
		briefing.container.emptyStar = new Sprite { name = "emptyStar" };
		briefing.container.objectiveElements = new BriefingScreenPanelRoot.ObjectiveElement[3];
		for (int i = 0; i < 3; i++)
			briefing.container.objectiveElements[i] = new BriefingScreenPanelRoot.ObjectiveElement { icon = Images(briefing.gameObject, "objectiveIcon" + i, 1)[0], txt = Child(briefing.gameObject, "objectiveText" + i).AddComponent<Text>() };
		DifficultySelectionPanel difficulty = Add<DifficultySelectionPanel>(briefing.gameObject, "difficultySelection");
		difficulty.container.elements = new[] { Child(difficulty.gameObject, "easy"), Child(difficulty.gameObject, "normal"), Child(difficulty.gameObject, "hard") };
		difficulty.gameObject.SetActive(false);
		// Wired only after every named child above exists; the lines below read fields that these
		// two calls fill.
		Wire(view, root, 3);
		Wire(screens, root, 3);

		// Sharing languageToggleGroup lets only one language toggle be on at a time.
		view.russianToggle.group = view.englishToggle.group = view.languageToggleGroup;
		view.energyModalWindow.modalPanelObject.SetActive(false);
		view.energyModalWindow.modalPanelBackground.SetActive(false);

		MainMenuTutorial.Container tutor = screens.mainmenuTutorial.container;
		tutor.marketButton = view.marketButton;
		tutor.marketPanel = screens.marketScreen;
		tutor.toGameButtonFromBriefing = briefing.container.startButton;
		// backButton is a GameObject here; it is given a Button wired to backButtonPressed, and
		// the tutorial holds that Button.
		tutor.backButton = OnClick(view.backButton.AddComponent<Button>(), view, "backButtonPressed");
		OnClick(view.marketButton, view, "marketButtonPressed");
		OnClick(screens.downPanelMarketButton, view, "marketButtonPressed");
		OnClick(view.adRemoveButton, view, "adRemovePressed");
		// The three category buttons share weaponWheelScreenPressed and are told apart by the
		// argument.
		OnClick(tutor.mainWeapCategory, view, "weaponWheelScreenPressed", "main");
		OnClick(tutor.secondWeapCategory, view, "weaponWheelScreenPressed", "secondary");
		OnClick(tutor.specialWeapCategory, view, "weaponWheelScreenPressed", "special");
		tutor.weaponScroller = screens.weaponsPanel;
		foreach (GameObject arrow in new[] { tutor.marketArrow, tutor.secondCategoryArrow, tutor.backButtonArrow, tutor.beginMissionArrow })
			arrow.SetActive(false);
		// The tutorial's TES9 and UZI are the buy buttons of the entries with those names; if an
		// entry is missing, its field is left as it was.
		foreach (WeaponObject weapon in view.marketView.weaponObjects)
		{
			if (weapon.weaponName == "tes9")
				tutor.TES9 = weapon.buyButton;
			if (weapon.weaponName == "uzi")
				tutor.UZI = weapon.buyButton;
		}
	}

	static GameObject LevelCard(string name)
	{
		GameObject card = StandIn.NewPrefab(name);
		LevelElement element = card.AddComponent<LevelElement>();
		OnClick(card.AddComponent<Button>(), element, "OnTap");
		Wire(element, card, 2);
		// tutorArrow is set by Wire above and starts hidden; the stars are CompleteStar0 to 2 and
		// IncompleteStar0 to 2.
		element.container.tutorArrow.SetActive(false);
		element.container.CompleteStars = Images(card, "CompleteStar", 3);
		element.container.IncompleteStars = Images(card, "IncompleteStar", 3);
		return card;
	}

	/// <summary>A child with a component, its references wired.</summary>
	static T Add<T>(GameObject parent, string name) where T : Component
	{
		T component = Child(parent, name).AddComponent<T>();
		Wire(component, component.gameObject, 2);
		return component;
	}

	/// <summary>A menu panel, hidden until the presenter opens it.</summary>
	static T Panel<T>(GameObject parent, string name) where T : Component
	{
		T panel = Add<T>(parent, name);
		panel.gameObject.SetActive(false);
		return panel;
	}

	/// <summary>A button's onClick as the scene wires it in the Inspector: target's method, with its argument if any.</summary>
	static Button OnClick(Button button, Component target, string method, object argument = null)
	{
		// The listener is persistent, as one saved in the Inspector, and GameHost.Call checks it
		// with CallsPersistent to refuse a method whose buttons are all hidden or not
		// interactable.
		button.onClick.AddPersistentListener(target, method, argument);
		return button;
	}

	/// <summary>
	/// Children are named name0 to name(count-1), so Images(card, "CompleteStar", 3) makes
	/// CompleteStar0, CompleteStar1 and CompleteStar2.
	/// </summary>
	static Image[] Images(GameObject parent, string name, int count)
	{
		Image[] images = new Image[count];
		for (int i = 0; i < count; i++)
			images[i] = Child(parent, name + i).AddComponent<Image>();
		return images;
	}

	/// <summary>
	/// A child with a Text and a LocLabel; the LocLabel is returned so that callers can set its
	/// key.
	/// </summary>
	static LocLabel Label(GameObject parent, string name)
	{
		GameObject label = Child(parent, name);
		label.AddComponent<Text>();
		return label.AddComponent<LocLabel>();
	}

	static Button LabelledButton(GameObject parent, string name)
	{
		Button button = Child(parent, name).AddComponent<Button>();
		Label(button.gameObject, "label");
		return button;
	}
}
