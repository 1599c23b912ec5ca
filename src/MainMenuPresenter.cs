/*
 * Drives the main menu of a Unity game: it loads the saved GameData through the interactor, keeps
 * the menu views, market, settings, energy, currency and XP in step with it, and writes it back
 * after most changes. Initialize must run first, since nearly every other method reads gameData,
 * view or marketView. Panels are shown through a stack of open windows whose bottom entry is the
 * main screen, and a separate multicast back action can take over the back button. Purchases go to
 * the InAppManager, ad rewards are handed to Monetization as callbacks, and settings are pushed to
 * Screen, QualitySettings and Localization.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using Service;
using UnityEngine.Analytics;
using AppodealAds.Unity.Common;
using MainMenu;


public class MainMenuPresenter : MonoBehaviour, IMainMenuPresenter {

	#region Fields

	public IMainMenuView view;
	public IMainMenuInteractor interactor;
	private LootBoxController lootBoxController;
	private MarketView marketView;
	private BriefingManager briefingView;
	private MenuTutorialView tutorialView;
	private LevelSelectionView levelSelectionView;
	private LootBoxTypes.RewardType rewardType;
	public GameData gameData;
	private Resolution initialResolution;
	private Resolution midResolution;
	private Resolution lowResolution;
	private Resolution newResolution;
	private string previousScreen;
	private bool isCurrencyScreen, isEnergyScreen, isFreeScreen;
	private float gameVolume;
	private int musicState, soundState;
	private string currencyBuyType;
	private int goldGunCounter;
	/// <summary>
	/// Together with goldGunCounter, lets GoldGunOffer show the offer on every second qualifying
	/// call.
	/// </summary>
	private const int GOLDGUNINTERVAL = 2;
	/// <summary>
	/// Multicast delegate of pending back handlers; backPressed runs these before it closes any
	/// panel.
	/// </summary>
	private System.Action backAction;
	private bool canBack = true;
	/// <summary>
	/// Amounts shown as the ad rewards on the currency screen and used by rewardSoft and
	/// rewardHard.
	/// </summary>
	private int softReward = 1000;
	private int hardReward = 1;

	/// <summary>
	/// Stack of menu states; it starts with MainScreen, and that first entry is never removed.
	/// </summary>
	private List<MainMenuState> menuStatesPool = new List<MainMenuState> {MainMenuState.MainScreen};
	#endregion

	#region Tools
	private InAppManager inAppManager {
		get { return MainProcessLogic.instance.inapManager; }
	}

	/// <summary>
	/// Pops the top state but never the last one, so menuState always has a value to return.
	/// </summary>
	public void RemoveFromMenuStatePool()
	{
		if (menuStatesPool.Count > 1) 
		{
			menuStatesPool.RemoveAt(menuStatesPool.Count - 1);
		}
	}

	/// <summary>
	/// Reading gives the top of the stack; assigning pushes a new entry instead of replacing the
	/// top.
	/// </summary>
	private MainMenuState menuState {
		get {
			return menuStatesPool.Last();
		}
		set {
			menuStatesPool.Add(value);
		}
	}


	public MainMenuState returnMenuState()
	{
		return menuState;
	}


	#endregion Tools



	#region Start, Events


	/// <summary>
	/// The order matters: gameData must be loaded before anything reads it, and marketView must be
	/// initialized before calculateXp asks it to check weapon availability. The language is set
	/// before checkSettingsValues so that the view shows it, and the main screen is opened first so
	/// it becomes the bottom of the window stack.
	/// </summary>
	public void Initialize (IMainMenuView view, MarketView marketView, BriefingManager briefingView, MenuTutorialView tutorial, 
		InAppManager manager, LootBoxController lootBoxController, LevelSelectionView levelSelectionView)
	{
		this.view = view;
		this.marketView = marketView;
		this.briefingView = briefingView;
		tutorialView = tutorial;
		this.lootBoxController = lootBoxController;
		this.levelSelectionView = levelSelectionView;
		interactor = new MainMenuInteractor ();
		interactor.Initialize (this);
		gameData = interactor.loadData ();

		marketView.initialize( view, this );
		briefingView.initialize( view, this );
		calculateXp ();
		setupAppodeal ();
		Localization.language = gameData.getLanguage ();
		setupResolutions();
		checkSettingsValues();
		updateView ();
		view.updateEnergyBar (gameData.energy, gameData.energyMax);
		view.checkAdButton (gameData.adDisabled);
		OpenPanel(MainMenuView.instance.container.mainScreen,true);
		lootBoxController.init (view);
		view.updateAutoAimToggle (gameData.autoAim);
	}


	private void checkNewWeapons()
	{
		weaponViewed (marketView.weaponObjects[0]);
	}

	/// <summary>
	/// For a weapon that has not been watched, turns on the new-weapon marker on the market button,
	/// on the weapon and on its category; a weapon that was already watched turns the market button
	/// marker off.
	/// </summary>
	public void weaponBecameAvailable(WeaponObject weaponObject)
	{		
		if (!weaponObject.getWasWatched()) {
			view.setMarketButtonNewWeaponEnabled ();
			weaponObject.newWeaponLableEnable ();
			if (weaponObject.marketCategory == WeaponObject.weaponCategory.secondary) {
				view.secondaryCategoryNewWeaponEnable ();
			}
			if (weaponObject.marketCategory == WeaponObject.weaponCategory.main) {
				view.mainCategoryNewWeaponEnable ();
			}
			if (weaponObject.marketCategory == WeaponObject.weaponCategory.special) {
				view.specialCategoryNewWeaponEnable ();
			}
		} else {
			view.setMarketButtonNewWeaponDisabled ();
		}
	}

	/// <summary>
	/// Hides the given weapon's label, then groups all market weapons by category and clears the
	/// marker of each category whose weapons all have hidden labels. TrueForAll on an empty list is
	/// true, so a category with no weapons always has its marker cleared. The market button marker
	/// is cleared only when every weapon is viewed.
	/// </summary>
	public void weaponViewed(WeaponObject weaponObject)
	{
		WeaponObject[] objs = marketView.weaponObjects;

		List<WeaponObject> secondary = new List<WeaponObject>();
		List<WeaponObject> main = new List<WeaponObject>();
		List<WeaponObject> special = new List<WeaponObject>();

		weaponObject.newWeaponLableDisable ();

		for (int i = 0; i < objs.Length; i++) {
			if (objs [i].marketCategory == WeaponObject.weaponCategory.secondary) {
				secondary.Add (objs[i]);
			}
			if (objs [i].marketCategory == WeaponObject.weaponCategory.main) {
				main.Add (objs[i]);
			}
			if (objs [i].marketCategory == WeaponObject.weaponCategory.special) {
				special.Add (objs[i]);
			}
		}

		if (secondary.TrueForAll (isWeaponViewed)) {
			view.secondaryCategoryNewWeaponDisable ();
		}
	
		if (main.TrueForAll (isWeaponViewed)) {
			view.mainCategoryNewWeaponDisable ();
		}

		if (special.TrueForAll (isWeaponViewed)) {
			view.specialCategoryNewWeaponDisable ();
		}

		if (objs.ToList().TrueForAll (isWeaponViewed)) {
			view.setMarketButtonNewWeaponDisabled ();
		}
	}

	private void resetWeaponObjectsViewed()
	{
		foreach (WeaponObject weaponObject in marketView.weaponObjects) {
			weaponObject.setWasWatched (false);
		}
	}

	/// <summary>
	/// Here "viewed" means the new-weapon label is inactive, not the saved watched flag.
	/// </summary>
	private bool isWeaponViewed(WeaponObject obj)
	{
		return !obj.newWeaponLabel.activeSelf;
	}


	/// <summary>
	/// Saves before refreshing, so the added XP is stored even though calculateXp only updates the
	/// view and weapon unlocks.
	/// </summary>
	public void addXp(int value)
	{
		gameData.xp.addXp (value);
		saveCurrentData ();
		calculateXp ();
	}

	/// <summary>
	/// Pushes level, bar fraction and current and required XP to the view, then lets the market
	/// unlock weapons up to the current level.
	/// </summary>
	private void calculateXp()
	{
		int currentLevel = gameData.xp.getCurrentLevel ();
		float xpBarData = gameData.xp.getPercentInToLevel();
		view.updateXp (xpBarData, currentLevel, gameData.xp.getCurrentXp (), gameData.xp.getCurrentXpReq ());
		marketView.checkWeaponsAvailabilityByLevel (gameData.xp.getCurrentLevel ());

	}

	/// <summary>
	/// Sets XP to 0, relocks weapons above the new level, clears every new-weapon marker and
	/// watched flag, then recomputes the bar.
	/// </summary>
	public void resetXp()
	{
		gameData.xp.setXp (0);
		saveCurrentData ();
		marketView.resetWeaponAvailabilityByLevel (gameData.xp.getCurrentLevel ());
		view.resetWeaponsNewLabel (marketView.weaponObjects);
		view.setMarketButtonNewWeaponDisabled ();
		view.secondaryCategoryNewWeaponDisable ();
		view.mainCategoryNewWeaponDisable ();
		view.specialCategoryNewWeaponDisable ();
		resetWeaponObjectsViewed ();
		calculateXp ();
	}


	public void hideBannerAds()
	{
	}

	public void showBannerAds()
	{
	}

	private void setupAppodeal()
	{
	}
		
	/// <summary>
	/// Also calls checkSettingsValues, so each refresh re-applies the quality level and schedules
	/// the wait panel to hide again.
	/// </summary>
	public void updateView()
	{		
		view.updateCurrency ();
		view.updateEnergyBar (gameData.energy, gameData.energyMax);
		marketView.getMoneyValues ();
		checkSettingsValues ();
		marketView.checkAllWeaponsTrialStatus ();
		marketView.checkAllWeaponsWatchedStatus ();
		marketView.checkWeaponsAvailabilityByLevel (gameData.xp.getCurrentLevel ());
		marketView.checkBuyButtons ();
	}

	public void addLootBox()
	{
		gameData.lootBoxesAmount++;
		saveCurrentData ();
		updateView ();
	}

	/// <summary>
	/// Does nothing at zero boxes, so the count never goes negative here.
	/// </summary>
	public void removeLootBox()
	{
		if (gameData.lootBoxesAmount > 0) {
			gameData.lootBoxesAmount--;
			saveCurrentData ();
			updateView ();
		}
	}

	public void addSoftMoneyDebug()
	{
		AddSoftMoney (10000);
	}

	public void addHardMoneyDebug()
	{
		AddHardMoney (500);
	}

	/// <summary>
	/// The market is initialized again after the reset so its weapons reflect the default data
	/// before XP and markers are reset.
	/// </summary>
	public void resetGameDataDebug()
	{
		gameData.resetToDefaults ();
		marketView.initialize (view, this);
		resetXp ();
		updateView ();
	}


	public void saveEnergyTimerLastTimeChecked(double time)
	{
		gameData.energyTimerLastTimeChecked = time;
		saveCurrentData ();
	}

	public void saveWeaponDemoTimerLastTimeChecked(double time)
	{
		gameData.weaponDemoTimerLastTimeChecked = time;
		saveCurrentData ();
	}

	public double getEnergyTimerLastTimeChecked()
	{
		return gameData.energyTimerLastTimeChecked;
	}


	#endregion Start, Events



	#region MusicAndSoundStates

	/// <summary>
	/// Converts the saved booleans to 0/1 because the checkbox methods and buttonClicked work with
	/// ints.
	/// </summary>
	private void checkMusicAndSoundStates()
	{
		bool isSoundOn = gameData.getSoundState ();
		bool isMusicOn = gameData.getMusicState ();

		if (isSoundOn) {
			soundState = 1;		
		} else {
			soundState = 0;
		}

		if (isMusicOn) {
			musicState = 1;		
		} else {
			musicState = 0;
		}

	}

	#endregion MusicAndSoundStates

	#region Player Energy

	/// <summary>
	/// Does nothing when energy is already 0, so no save or bar update happens then.
	/// </summary>
	public void DecrementEnergy()
	{
		if (gameData.energy > 0) {
			gameData.energy--;
			saveCurrentData ();
			view.updateEnergyBar (gameData.energy, gameData.energyMax);
		}
	}

	/// <summary>
	/// Only works below the maximum and clamps the result: with energy 4, max 5 and value 3, energy
	/// becomes 7 and then 5. At the maximum, nothing is saved and no sound plays.
	/// </summary>
	public void addEnergy(int value)
	{
		 
		if (gameData.energy < gameData.energyMax) {
			gameData.energy += value;
			if (gameData.energy > gameData.energyMax) {
				gameData.energy = gameData.energyMax;
			}
			saveCurrentData ();		
			view.updateEnergyBar (gameData.energy, gameData.energyMax);
			view.playSound (MainMenuView.SoundType.EnergyGain);
		}
	}
	#endregion Player Energy

	#region Buttons


	/// <summary>
	/// languageChanged already saves, so the remaining steps only refresh the view from the
	/// restored values.
	/// </summary>
	public void restoreDefaultSettings()
	{		
		gameData.restoreDefaultSettings ();
		languageChanged (gameData.getLanguage ());
		checkSettingsValues ();
		view.playSound (MainMenuView.SoundType.RestoreSettings);

	}

	/// <summary>
	/// Reapplies quality from the saved level each time, not just its display.
	/// </summary>
	private void checkSettingsValues()
	{
		Debug.Log ("checkSettingsValues");

		checkMusicAndSoundStates ();
		view.showQualityLevel (gameData.getQualityLevel ());
		qualityApply (gameData.getQualityLevel ());
		view.showLanguageChanged (Localization.language);
		view.showResolutionLevel (gameData.getResolutionLevel ());
		view.showDifficultyLevel (gameData.getDifficultyLevel ());
		view.showSensitivityLevel (gameData.getSensitivityLevel ());
		view.volumeChanged (gameData.getVolumeData ());
		view.showVolumeValue (gameData.getVolumeData ());
		view.showMusicStateCheckbox (musicState);
		view.showSoundStateCheckBox (soundState);
	}

	public void returnToMainMenu()
	{
		Debug.LogError ("return to MainMenu in not allowed");
	}
		

	private void saveCurrentData()
	{
		interactor.saveData (gameData);
	}

	public void buttonClicked()
	{
		if (soundState == 1) {
			view.clickSound ();
		}

	}

	public void marketPressed()
	{		
		OpenPanel(MainMenuView.instance.container.marketScreen,true);
	}

	/// <summary>
	/// goldGunCounter is post-incremented only when the level is completed and the gun is not
	/// customized, so with an interval of 2 the offer shows on the 1st, 3rd, 5th qualifying call
	/// (counter 0, 2, 4). A missing key in either dictionary throws KeyNotFoundException.
	/// </summary>
	public void GoldGunOffer()
	{
		GameData data = MainMenuView.instance.presenter.getGameData ();
		if (data.levels ["level_1002"].completed && data.weapons ["gun"].customization < 1) {
			if ((goldGunCounter++ % GOLDGUNINTERVAL) == 0)
				OffersPanels.instance.Show (OffersPanels.instance.container.goldenGunOffer);
		}
	}

	public void marketWeaponsPressed()
	{
		Debug.Log ("marketweaponsPressed");
	}

	public void characterPressed()
	{
		Debug.LogError ("CharacterScreen is not allowed");
	}

	public void ShowCurrencyScreen()
	{
		OpenPanel(MainMenuView.instance.currencyScreen,true);
	}

	public void ShowDetailsScreen(WeaponObject _weaponObject)
	{
		MainMenuView.instance.marketView.container.detailsScreen.GetComponent<WeaponDetailsPanelRoot>().InitVisualization(_weaponObject);
		OpenPanel(MainMenuView.instance.marketView.container.detailsScreen,true);
	}
	public void showWeaponWheePressed()
	{
		OpenPanel(MainMenuView.instance.container.weaponsPanel,true);
	}


	/// <summary>
	/// Assigning menuState pushes MarketWeapons on the state stack.
	/// </summary>
	public void marketFromBriefingPressed(WeaponObject weapon)
	{
		previousScreen = "Briefing Screen";
		menuState = MainMenu.MainMenuState.MarketWeapons;
		marketView.showDetailsFromBriefing (weapon);
	}


	public void weaponDetailsScreenPressed(GameObject screen)
	{
		menuState = MainMenu.MainMenuState.WeaponDetails;

	}

	public void settingsPressed(GameObject screen)
	{
		OpenPanel(MainMenuView.instance.settingsScreen,true);
	}


	/// <summary>
	/// saveGameData stores the same object again and writes it.
	/// </summary>
	public void autoAimPressed(bool value)
	{
		gameData.autoAim = value;
		saveGameData (gameData);
	}

	/// <summary>
	/// On the first play, sets up achievements for level 1-1, adds the pistol to the selected
	/// weapons, saves the data and loads that level at once; after that, play opens level selection
	/// for campaign 1.
	/// </summary>
	public void playPressed(GameObject screen)
	{
		if (gameData.firstLevelComplete == false) {
			AchievementsGenerator.SetupAchievementsBeforeGameForCurrentGameLevel (gameData, SceneLoader.GenerateLevelName (1, 1));
			gameData.selectedWeapons.Add ("pistol");
			new GameDataFileWork ().SaveGameData (gameData);
			setupResolutions();
			view.loadGame (SceneLoader.GenerateLevelName (1, 1),!gameData.adDisabled);
		} else {
			ShowLevelSelectionPanel(1);
		}

	}

	public void playPressedSaved(GameObject screen)
	{
		
	}


	/// <summary>
	/// With no connection the connection error is shown whatever the energy is; the energy error
	/// shows only when online with exactly 0 energy.
	/// </summary>
	public void briefingPressed(GameObject screen)
	{		
		if (gameData.energy > 0 && Application.internetReachability != NetworkReachability.NotReachable) {
			menuState = MainMenu.MainMenuState.Briefing;
		} else if (Application.internetReachability == NetworkReachability.NotReachable){
			view.inAppConnectionFailed ();
		} else if (gameData.energy == 0) {
			view.showEnergyError ();
		}
	}

	/// <summary>
	/// The change event fires right after the language is set so listeners refresh in the new
	/// language, then the choice is saved.
	/// </summary>
	public void languageChanged(string value)
	{
		Localization.language = value;
        Localization.onLanguageChange.Invoke();
		gameData.setLanguage (value);
		saveGameData (gameData);		

	}

    public void ShowLevelSelectionPanel(int _campaignIndex)
    {
		Debug.Log("Selected index"+ _campaignIndex.ToString());
        MainMenuView.instance.container.levelSelectionPanel.GetComponent<LevelSelectionPanelRoot>().SetCampaignIndex(_campaignIndex);
        OpenPanel(MainMenuView.instance.container.levelSelectionPanel,true);
    }

    /// <summary>
    /// Stores the chosen campaign and mission without saving them; StartLevel records and saves
    /// them.
    /// </summary>
    public void LevelSelected(int _campaign,int _levelIndex)
    {
        gameData.lastCampaignSelected = _campaign;
        gameData.lastMissionSelected = _levelIndex;
		Debug.Log("Selected level index"+_campaign.ToString()+" "+_levelIndex.ToString());
        MainMenuView.instance.container.briefingScreen.GetComponent<BriefingScreenPanelRoot>().Setup(_campaign,_levelIndex);
        OpenPanel(MainMenuView.instance.container.briefingScreen,true);
    }
   


	/// <summary>
	/// The buy button is enabled only with at least 1 hard currency and energy below 5, a fixed
	/// limit that does not read energyMax.
	/// </summary>
	public void showEnergyPanel()
	{
		isEnergyScreen = true;
		if (gameData.getHardMoneyAmount () >= 1 && gameData.energy < 5) {
			MainMenuView.instance.energyBuyButton.GetComponent<MaterialUI.MaterialButton>().interactable = true;
		} else {
			MainMenuView.instance.energyBuyButton.GetComponent<MaterialUI.MaterialButton>().interactable = false;
		}
		OpenPanel(MainMenuView.instance.container.energyPanel,true);
	}

	/// <summary>
	/// Any type other than "soft" maps to the hard products. The three prices and amounts come from
	/// buttons 1 to 3, and the type is stored for currencyBuyPressed. The reward amount is 1000 for
	/// soft and 1 for hard.
	/// </summary>
	public void currencyScreenPressed(string type)
	{		
		view.hideScrollViews ();
		currencyBuyType = type;
		InAppManager manager = MainProcessLogic.instance.inapManager;
		string rewardPriceString = string.Empty;
		string firstButtonPrice = manager.GetLocalizedPriceById (manager.GetContainerByProduct (GetInapProductByButtonIndex(currencyBuyType,1)).refName);
		string secondButtonPrice = manager.GetLocalizedPriceById (manager.GetContainerByProduct (GetInapProductByButtonIndex(currencyBuyType,2)).refName);
		string thirdButtonPrice = manager.GetLocalizedPriceById (manager.GetContainerByProduct (GetInapProductByButtonIndex(currencyBuyType,3)).refName);
		int rewardsInt = (currencyBuyType == "soft" ? softReward : hardReward);
		int firstInt = manager.GetContainerByProduct (GetInapProductByButtonIndex(currencyBuyType,1)).pAmount;
		int secondInt = manager.GetContainerByProduct (GetInapProductByButtonIndex(currencyBuyType,2)).pAmount;
		int thirdInt = manager.GetContainerByProduct (GetInapProductByButtonIndex(currencyBuyType,3)).pAmount;
		view.showCurrency (rewardPriceString, firstButtonPrice, secondButtonPrice, thirdButtonPrice, rewardsInt,firstInt,secondInt,thirdInt);
		isCurrencyScreen = true;
	}

	public void rewardEnergy()
	{
		addEnergy (1);
		saveCurrentData ();
		updateView ();
	}

	/// <summary>
	/// The reward runs only as the callback given to Monetization for the energyLoss placement.
	/// </summary>
	public void RewardEnergyButtonPressed()
	{
		Action rewardAction = () => {
			ApplicationMetrica.LoggedEvent("AD Получена энергия за рекламу");
			addEnergy (1);
			saveCurrentData ();
			updateView ();
		};

		Monetization.instance.ShowAd(Monetization.AdPlacements.energyLoss,rewardAction);

	}

	/// <summary>
	/// curencyBuyFinished runs right after ShowAd returns, independent of whether the callback has
	/// run yet.
	/// </summary>
	public void rewardHard()
	{
		Action rewardAction = () => {
			Debug.Log ("HArd reward Delegate launched");
			gameData.changeHardMoneyValue (-hardReward);
			view.updateCurrency ();
			marketView.getMoneyValues ();
			saveCurrentData ();
		};

		Monetization.instance.ShowAd(Monetization.AdPlacements.energyLoss,rewardAction);
		curencyBuyFinished ();
	}

	public void rewardSoft()
	{
		Action rewardAction = () => {
			Debug.Log ("reward Soft Delegate launched");
			gameData.changeSoftMoneyValue (-softReward);
			view.updateCurrency ();
			saveCurrentData ();
		};

		Monetization.instance.ShowAd(Monetization.AdPlacements.energyLoss,rewardAction);
		curencyBuyFinished ();
	}

	public void RewardEnergy()
	{
		Action rewardAction = () => {
			addEnergy (1);
			view.updateCurrency ();
			saveCurrentData ();
		};
		Monetization.instance.ShowAd(Monetization.AdPlacements.energyLoss,rewardAction);
		curencyBuyFinished ();
	}
		
	/// <summary>
	/// Buttons 1 to 3 map to the small, middle and large pack of the type. Index 10 shows a
	/// rewarded energy ad and returns none, so the caller buys nothing; any other index, 0
	/// included, returns error.
	/// </summary>
	public InAppManager.Products GetInapProductByButtonIndex(string _buyType,int _index)
	{
		InAppManager.Products returnProduct = InAppManager.Products.none;

		switch(_index)
		{
		case 1:
			returnProduct = _buyType == "soft" ? InAppManager.Products.smoney_10k : InAppManager.Products.hmoney_10;
			break;
		case 2:
			returnProduct = _buyType == "soft" ? InAppManager.Products.smoney_50k : InAppManager.Products.hmoney_50;
			break;
		case 3:
			returnProduct = _buyType == "soft" ? InAppManager.Products.smoney_100k : InAppManager.Products.hmoney_100;
			break;
		case 10:			
				RewardEnergy ();
			break;
		default:
			returnProduct = InAppManager.Products.error;
			break;
		}
		return returnProduct;
	}


	/// <summary>
	/// Index 0 is the ad reward for soft or hard and returns early; any other type falls through,
	/// where 0 maps to error and only logs. A none product is neither logged as an error nor
	/// bought.
	/// </summary>
	public void currencyBuyPressed(int inapIndex)
	{
		if (inapIndex == 0) {
			if (currencyBuyType == "soft") {
				ApplicationMetrica.LoggedEvent("AD Получено 1500 софт в банке");
				rewardSoft ();
				return;
			}
			if (currencyBuyType == "hard") {
				ApplicationMetrica.LoggedEvent("AD Получено 1 хард в банке");
				rewardHard ();
				return;
			}
		}

		InAppManager.Products product = GetInapProductByButtonIndex (currencyBuyType, inapIndex);
		ApplicationMetrica.LoggedEvent("Нажата кнопка купить "+product.ToString());
		if (product == InAppManager.Products.error ) {
			Debug.LogError ("Wrong reward type in presenter");
		} else if (product != InAppManager.Products.none ) {
			inAppManager.BuyProductID ( product );
		}
	}

	public void showLootBox()
	{
		lootBoxController.generateLootBoxes ();
		view.showLootBox ();
		view.playSound (MainMenuView.SoundType.OpenCase);
	}

	public void hideLootBox()
	{
		view.hideLootBox ();
	}

	public void collectLootBoxReward(LootBoxTypes.RewardType type)
	{
		updateView ();
	}

	public void adRemove()
	{
		inAppManager.BuyProductID (InAppManager.Products.no_ads);
	}

	/// <summary>
	/// Saves the flag before updating the view so the ad state persists even if the later view
	/// calls fail.
	/// </summary>
	public void adRemoved()
	{
		gameData.adDisabled = true;
		saveCurrentData ();
		view.adRemovedWindow ();
		view.checkAdButton (gameData.adDisabled);
		hideBannerAds ();
	}

	public void inAppConnectionError()
	{
		view.inAppConnectionFailed ();
	}

	public void AddHardMoney(int value)
	{
		gameData.changeHardMoneyValue (-value);
		view.updateCurrency ();
		marketView.getMoneyValues ();
		saveCurrentData ();
	}

	public void AddSoftMoney(int value)
	{
		gameData.changeSoftMoneyValue (-value);
		view.updateCurrency ();
		marketView.getMoneyValues ();
		saveCurrentData ();
	}

	private void curencyBuyFinished()
	{
		saveCurrentData ();
		view.updateCurrency ();
		view.updateEnergyBar (gameData.energy, gameData.energyMax);
		marketView.getMoneyValues ();		
	}


    /// <summary>
    /// Resolutions are applied before loading. DecrementEnergy saves only when energy was above 0,
    /// so the extra save makes sure the selected campaign and mission are stored. Ads are enabled
    /// for the level unless they were removed.
    /// </summary>
    public void StartLevel(int _campaignNum,int _missionNum)
    {
        Debug.Log($"Started {_campaignNum}/{_missionNum}");
        setupResolutions();
        gameData.lastCampaignSelected = _campaignNum;
        gameData.lastMissionSelected = _missionNum;
        string levelName = SceneLoader.GenerateLevelName(_campaignNum, _missionNum);
        AchievementsGenerator.SetupAchievementsBeforeGameForCurrentGameLevel(gameData, levelName);
        DecrementEnergy();
        saveCurrentData();
        view.loadGame(levelName, !gameData.adDisabled);
    }

	public void freeScreenPressed()
	{
		isFreeScreen = true;
		view.showFree ();
	}

	public void morePressed(GameObject screen)
	{
		menuState = MainMenu.MainMenuState.More;
	}

	/// <summary>
	/// Replaces the whole delegate; several handlers exist only if the caller passes a combined
	/// delegate.
	/// </summary>
	public void SetBackAction(Action _action)
	{
       backAction = _action;
	}

	/// <summary>
	/// Удаляет из делегата последний добавленный метод и выполняет его.
	/// </summary>
	private void ExecuteBackAction(Action _backAction)
	{
		int invocationCount = _backAction.GetInvocationList().Length;
		//last invocation is removing from delegat and invoke
		Action ActionToRemove = (Action)_backAction.GetInvocationList()[invocationCount-1];
		_backAction -= ActionToRemove;
		backAction = _backAction;
		ActionToRemove.Invoke();
	}

	/// <summary>
	/// When a back action runs, no panel closes, nothing is saved and no back sound plays.
	/// </summary>
	public void backPressed()
	{
		if(backAction != null && backAction.GetInvocationList().Length > 0)
		{
			ExecuteBackAction(backAction);
            return;
		}
		CloseLastPanel();
        saveCurrentData();
		view.playSound (MainMenuView.SoundType.BackButton);
	}

	/// <summary>
	/// Other type strings change nothing, but the data is still saved and the currency refreshed.
	/// </summary>
	public void buyCurrency(string type)
	{
		if (type == "soft") {
			gameData.changeSoftMoneyValue (-1000);
		}
		if (type == "hard") {
			gameData.changeHardMoneyValue (-50);
		}
		interactor.saveData (gameData);
		view.updateCurrency ();
	}

	/// <summary>
	/// The volume is not saved here; it is written by the next saveCurrentData, for example on a
	/// back press.
	/// </summary>
	public void volumeChanged(float value)
	{
		gameVolume = value;
		gameData.setVolumeData (gameVolume);
		view.showVolumeValue (gameVolume);
	}


	/// <summary>
	/// Only 1 counts as on; any other value is saved as off.
	/// </summary>
	public void soundStateChanged(int value)
	{
		soundState = value;
		view.showSoundStateCheckBox (soundState);
		if (soundState == 1) {
			gameData.setSoundState (true);
		} else {
			gameData.setSoundState (false);
		}
		interactor.saveData (gameData);
	}


	public void musicStateChanged(int value)
	{
		musicState = value;
		view.showMusicStateCheckbox (musicState);
		if (musicState == 1) {
			gameData.setMusicState (true);
		} else {
			gameData.setMusicState (false);
		}
		interactor.saveData (gameData);
	}

	public void levelSelected(int index)
	{
		gameData.getNewAchievements ();
		interactor.saveData (gameData);
	}

	/// <summary>
	/// Only stores the level; it takes effect the next time checkSettingsValues applies it.
	/// </summary>
	public void qualityChanged(int value)
	{
		gameData.setQualityLevel (value);
	}

	/// <summary>
	/// Applies the resolution at once but does not save it.
	/// </summary>
	public void resolutionChanged(int value)
	{
		gameData.setResolutionLevel (value);
		resolutionApply (value);
	}

	private void setupResolutions()
	{
		initialResolution.width = gameData.initialResolutionWidth;
		initialResolution.height = gameData.initialResolutionHeight;
        Debug.Log(initialResolution.width.ToString());
	    Debug.Log(initialResolution.height.ToString());
		// The mid size is two thirds of the initial size, as in a level, and the low size is half,
		// using integer maths. For example, 1280x720 gives 853x480 and 640x360.
		midResolution.height = initialResolution.height * 2 / 3;
		midResolution.width = initialResolution.width * 2 / 3;
		lowResolution.height = initialResolution.height / 2;
		lowResolution.width = initialResolution.width / 2;
		resolutionApply (gameData.getResolutionLevel());
	}

	/// <summary>
	/// Level 0 is low, 1 is mid and 2 is the initial resolution, applied full screen. Any other
	/// value leaves the default Resolution.
	/// </summary>
	private void resolutionApply(int value)
	{
		// Starts from a default Resolution, so a value outside 0 to 2 passes its default width and
		// height to Screen.SetResolution.
		Resolution resValue = new Resolution ();
		if (value == 0) {
			resValue = lowResolution;
		}
		if (value == 1) {
			resValue = midResolution;
		}
		if (value == 2) {
			resValue = initialResolution;		
		}
		Screen.SetResolution (resValue.width, resValue.height, true);
	}

	/// <summary>
	/// Energy is raised with no check against energyMax; backPressed then closes the energy panel
	/// and saves, unless a back action is pending.
	/// </summary>
	public void energyBuyPressed()
	{
		ApplicationMetrica.LoggedEvent("Получена энергия за хард");
		gameData.energy++;
		gameData.changeHardMoneyValue (1);
		updateView ();
		backPressed ();
	}
		

	/// <summary>
	/// Maps setting 0, 1 and 2 to Unity quality levels 0, 3 and 5; any other value uses level 0 and
	/// leaves the contrast effect unchanged. The wait panel is hidden after 0.1 seconds by a
	/// coroutine on MainProcessLogic, and true asks Unity to also apply expensive changes.
	/// </summary>
	private void qualityApply(int value)
	{
		MainProcessLogic.instance.StartCoroutine (Extensions.WaitTime (MainProcessLogic.instance, 0.1f, () =>{
				MainMenuView.instance.container.waitPanel.SetActive(false);
		}));

		int levelNumber = 0;

		if (value == 0) {
			levelNumber = 0;
			view.toggleContrastEffect (false);
		}
		if (value == 1) {
			levelNumber = 3;
			view.toggleContrastEffect (true);
		}
		if (value == 2) {
			levelNumber = 5;
			view.toggleContrastEffect (true);
		}
		QualitySettings.SetQualityLevel (levelNumber,true);

	}

	public void shadowsChanged()
	{
		gameData.setShadowsValue ();
	}

	public void difficultyChanged(int value)
	{
		gameData.setDifficultyLevel (value);

	}

	public void sensitivityChanged(float value)
	{
		gameData.setSensitivityLevel (value);
	}
			
	#endregion Buttons

	#region Interface
	public GameData getGameData()
	{
		return gameData;
	}

	/// <summary>
	/// Replaces the held reference before saving, so later reads use the data that was passed in.
	/// </summary>
	public void saveGameData(GameData data)
	{
		gameData = data;
		saveCurrentData ();
	}

	#endregion Interface

	#region WindowsLogic

	/// <summary>
	/// Stack of open panels; the last entry is the visible top, and the first, the main screen, is
	/// never popped.
	/// </summary>
	private List<GameObject> openWindowsPull = new List<GameObject>();

	/// <summary>
	/// With _hidePrevWindow false, the previous top stays visible under the new panel.
	/// </summary>
	public void OpenPanel(GameObject _panelObject,bool _hidePrevWindow = true)
	{
		//if previous window exists,and need to hide it. 
		if(openWindowsPull.Count > 0 && _hidePrevWindow)
		{
          HidePanel(openWindowsPull.Last());
		}
		openWindowsPull.Add(_panelObject);
		ShowPanel(openWindowsPull.Last());
	}


	/// <summary>
	/// Closing only happens with more than one panel, so the bottom panel stays open; the top is
	/// hidden, its CloseEvent runs, and the new top is shown again. With a single panel, that panel
	/// is just shown again.
	/// </summary>
	public void CloseLastPanel()
	{
		if(openWindowsPull.Count > 1)
		{
          HidePanel(openWindowsPull.Last());
		  AbstractMainMenuPanelRoot panelEvent = openWindowsPull.Last().GetComponent<AbstractMainMenuPanelRoot>();
		  if (panelEvent != null) {
			panelEvent.CloseEvent();	
		  }
		  openWindowsPull.RemoveAt(openWindowsPull.Count-1);

		}
		if(openWindowsPull.Count > 0)
		{
		 ShowPanel(openWindowsPull.Last());
		}
	}

	/// <summary>
	/// Panels with an AbstractMainMenuPanelRoot handle their own showing; others are activated and
	/// moved last among their siblings so they are drawn on top.
	/// </summary>
	private void ShowPanel(GameObject _panelObject)
	{
		Debug.Log("show the "+_panelObject.name);
		AbstractMainMenuPanelRoot panelEvent = _panelObject.GetComponent<AbstractMainMenuPanelRoot>();
		if(panelEvent != null)
		{
			panelEvent.Show();
		}else{
			_panelObject.SetActive(true);
			_panelObject.transform.SetAsLastSibling();
		}
	}

	private void HidePanel(GameObject _panelObject)
	{
		Debug.Log("Hide the "+_panelObject.name);
		AbstractMainMenuPanelRoot panelEvent = _panelObject.GetComponent<AbstractMainMenuPanelRoot>();
		if(panelEvent != null)
		{
			panelEvent.Hide();
		}else{
	       _panelObject.SetActive(false);
		}
	}

	#endregion WindowsLogic
}
