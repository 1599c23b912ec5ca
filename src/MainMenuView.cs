/*
 * Main menu view: Unity event handlers on the menu's buttons, sliders and toggles forward to an
 * IMainMenuPresenter, and the presenter calls back the show, hide and update methods here to
 * change the UI. Awake adds and initializes a MainMenuPresenter component, then starts the energy
 * timer from a value the presenter supplies, so the presenter exists before Start or any handler
 * runs. Start validates the two inspector containers, gates the bottom-panel market button, runs
 * the level-up check and sends a first-launch metric. Shared state is small: the static _instance,
 * the stored scroll position of the currency screen, and two static flags that keep each
 * first-session metric to one send per process.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;
using MainMenu;
using MaterialUI;

public class MainMenuView : MonoBehaviour, IMainMenuView
{
    /// <summary>
    /// Start calls CheckMembers on this container and logs an error if it returns false.
    /// </summary>
    [System.Serializable] public class LoadingResourcesContainer : AbstractComponentContainer
    {
        public LoadingScreen loadingScreenPrefab;
    }

    /// <summary>
    /// Inspector references grouped for validation: Start calls CheckMembers on this too, and later
    /// code uses newLevelPanel, mainmenuTutorial, downButtonsMainMenuPanel, blankScreen and
    /// downPanelMarketButton from it.
    /// </summary>
    [System.Serializable] public class Container : AbstractComponentContainer
    {
        public NewLevelPanel newLevelPanel;
        public TakeBoxPanel takeBoxPanel;
        public NewItemsPanel newItemsPanel;
        [Header("Screens")]
        public GameObject downButtonsMainMenuPanel;
        public GameObject campaignSelectionPanel;
        public GameObject mainScreen;
        public GameObject marketScreen;
        public GameObject weaponsPanel;
        public GameObject energyPanel;
        public GameObject waitPanel;
        public GameObject levelSelectionPanel;
        public GameObject briefingScreen;
        public GameObject blankScreen;
        public MainMenuTutorial mainmenuTutorial;
        public Button downPanelMarketButton;
    }

    public LoadingResourcesContainer loadingResourcesContainer;
    public Container container;

    public MarketView marketView;
    public BriefingManager briefingView;
    public Dropdown dropdown;
    public Canvas mainCanvas;
    /// <summary>
    /// Set in Awake only while still null, so the first view to wake keeps it; the instance getter
    /// has a fallback for when Awake has not run yet.
    /// </summary>
    static MainMenuView _instance = null;
    /// <summary>
    /// Assigned in Awake; nearly every handler below dereferences it, so none of them may be
    /// invoked before Awake.
    /// </summary>
    public IMainMenuPresenter presenter;
    public Image background;
    public Image background2;
    public Button marketButton;
    public GameObject topBar;
    public GameObject loading;
    public GameObject backgroundBlur;
    public GameObject languagePopup;
    public GameObject resetToDefaultsButton;


    public RealtimeTimer energyTimer;

    public Text energyTimerLabel;
    public Text weaponDemoTimerLabel;

    public GameObject briefingScreen;
    public GameObject settingsScreen;
    public GameObject moreScreen;
    public GameObject levelSelectionScreen;
    public GameObject currencyScreen;
    public GameObject freeScreen;

    public LevelSelectionView levelSelectionView;


    public Text qualityLevelLabel;
    public Text difficultyLabel;

    public Slider energySlider;
    public Button adRemoveButton;
    public Text sliderValueLabel;
    public Slider shadowsToggle;
    public Slider difficultySlider;
    public Slider sensitivitySlider;
    public Slider qualitySlider;
    public Slider resolutionSlider;
    public Slider volumeSlider;

    public Slider soundToggle;
    public Slider musicToggle;

    public Slider xpSlider;
    public Text xpLevelLabel;

    public AudioSource soundSource;
    public AudioSource musicAudio;

    public MenuTutorialView tutorial;

    public EnergyErrorWindow energyModalWindow;
    public InAppConnectionFailedWindow inAppConnectionFailedWindow;
    public InAppAdRemoved inAppAdRemovedWindow;
    UnityAction okEnergyErrorAction;
    UnityAction okInAppConnectionErrorAction;
    UnityAction okAdRemovedAction;
    public Sprite energyIcon;
    public Sprite networkErrorSprite;

    public GameObject characterModel;

    public Text currencyCostLabel1;
    public Sprite currencySpriteSoft1;
    public Sprite currencySpriteSoft2;
    public Sprite currencySpriteSoft3;
    public Sprite currencySpriteHard1;
    public Sprite currencySpriteHard2;
    public Sprite currencySpriteHard3;
    public Image currencyImage1;
    public Image currencyImage2;
    public Image currencyImage3;
    public Image currencyImage4;
    public Text currencyRecieveLabel1;
    public Text currencyRecieveLabel2;
    public Text currencyRecieveLabel3;
    public Text currencyRecieveLabel4;

    public GameObject backButton;

    public GameObject marketButtonNewWeaponLabel;

    public Text debugXPLabel;

    public BloomAndFlares bloom;
    public ContrastEnhance contrast;
    public GameObject newWeaponLabelSecondary;
    public GameObject newWeaponLabelMain;
    public GameObject newWeaponLabelSpecial;


    public GameObject lootBoxScreen;

    public GameObject newLootBoxesSprite;

    public Text lootBoxesCountLabel;

    public Button lootBoxOpenButton;
    public Color lootBoxesDisabledColor;
    public Color lootBoxesEnabledColor;

    public Image lootBoxesSprite;
    public Image[] currencyTypeIcons;
    public Sprite currencyTypeIconSoft;
    public Sprite currencyTypeIconHard;

    public Text inappBuyLabel1;
    public Text inappBuyLabel2;
    public Text inappBuyLabel3;

    public Toggle russianToggle;
    public Toggle englishToggle;
    public Toggle autoAimToggle;

    public ToggleGroup languageToggleGroup;
    public ToggleGroup autoAimToggleGroup;

    public RectTransform currencyScreenContent;
    /// <summary>
    /// Captured in Awake before any scrolling; showCurrency writes it back so the currency list
    /// reopens at its starting scroll offset.
    /// </summary>
    Vector3 currencyContentAnchoredPosition;

    public MainMenuSounds sounds;
    public GameObject energyBuyButton;

    /// <summary>
    /// Calls GetComponent on lootBoxScreen on every read; Awake reads it once to hand the
    /// controller to the presenter.
    /// </summary>
    public LootBoxController lootBoxController { get { return lootBoxScreen.GetComponent<LootBoxController>(); } }

    public GameObject debugButton;

    public bool tutorialRun = false;

    /// <summary>
    /// playSound maps each member to the clip of the same name on sounds.
    /// </summary>
    public enum SoundType
    {
        EnergyGain,
        LevelUp,
        OpenCase,
        GainReward,
        BackButton,
        RestoreSettings,
        GunBuySecondary,
        GunBuyMain,
        GunBuySpecial,
        BuyAmmo,
        ModalWindow,
        BuyGrenade
    }

    /// <summary>
    /// Order matters: energyTimer.init reads presenter.getEnergyTimerLastTimeChecked, so the
    /// presenter must be added and initialized first.
    /// </summary>
    void Awake()
    {
        presenter = gameObject.AddComponent<MainMenuPresenter>();
        presenter.Initialize(this, marketView, briefingView, tutorial, null, lootBoxController, levelSelectionView);
        energyTimer.init(this, presenter.getEnergyTimerLastTimeChecked());
        if (_instance == null)
            _instance = this;
        // Read here, before the user can scroll the currency content, so the stored value is the
        // layout's starting position.
        currencyContentAnchoredPosition = currencyScreenContent.anchoredPosition;
    }

    /// <summary>
    /// Falls back, when no view has woken yet, to the GameObject named MainMenu and calls
    /// GetAddComponent on it for a MainMenuView.
    /// </summary>
    public static MainMenuView instance
    {
        get
        {
            if (_instance == null)
                _instance = GameObject.Find("MainMenu").GetAddComponent<MainMenuView>();
            return _instance;
        }
    }

    void Start ()
    {
        // Becomes true when either container fails CheckMembers; once true it stays true.
        bool BlockedScriptFlag = false;

        // The bottom-panel market button is usable only after the first level has been completed.
        if (presenter.getGameData().firstLevelComplete)
        {
            container.downPanelMarketButton.interactable = true;
        }
        else
        {
            container.downPanelMarketButton.interactable = false;
        }        

        // The ternary keeps the current flag when the check passes and forces it to true when it
        // fails, so a failure in the first check is not undone by a pass in the second.
        BlockedScriptFlag = loadingResourcesContainer.CheckMembers() ? BlockedScriptFlag : true;
        BlockedScriptFlag = container.CheckMembers() ? BlockedScriptFlag : true;
        
        // Runs before the error log, so the level-up, offer and tutorial flow happens even when a
        // container check failed.
        CheckLevelUp();

        if (BlockedScriptFlag)
        {
            Debug.LogError("Not All Containers was initized in " + this.gameObject.name);
        }

        ReportFstLaunch();
        
    }


    public IMainMenuPresenter getMainMenuPresenter ()
    {
        return presenter;
    }

    /// <summary>
    /// Escape acts as the back button, except while the main menu tutorial is running; GetKeyDown
    /// makes one press produce one call.
    /// </summary>
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!container.mainmenuTutorial.running)
            {
                backButtonPressed();
            }
        }
    }

    //Buttons
    public void hideBannerAds()
    {
        presenter.hideBannerAds();
    }

    public void showBannerAds()
    {
        presenter.showBannerAds();
    }

    /// <summary>
    /// Walks the whole array; an empty array does nothing.
    /// </summary>
    public void resetWeaponsNewLabel(WeaponObject[] weapons)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].newWeaponLableDisable();
        }
    }

    public void secondaryCategoryNewWeaponEnable()
    {
        newWeaponLabelSecondary.SetActive(true);
    }
    public void mainCategoryNewWeaponEnable()
    {
        newWeaponLabelMain.SetActive(true);
    }
    public void specialCategoryNewWeaponEnable()
    {
        newWeaponLabelSpecial.SetActive(true);
    }

    public void secondaryCategoryNewWeaponDisable()
    {
        newWeaponLabelSecondary.SetActive(false);
    }
    public void mainCategoryNewWeaponDisable()
    {
        newWeaponLabelMain.SetActive(false);
    }
    public void specialCategoryNewWeaponDisable()
    {
        newWeaponLabelSpecial.SetActive(false);
    }



    public void weaponBecameAvailable(WeaponObject weaponObject)
    {
        presenter.weaponBecameAvailable(weaponObject);
    }

    public void weaponViewed(WeaponObject weaponObject)
    {
        presenter.weaponViewed(weaponObject);
    }


    public void setMarketButtonNewWeaponEnabled()
    {
        marketButtonNewWeaponLabel.SetActive(true);
    }

    public void setMarketButtonNewWeaponDisabled()
    {
        marketButtonNewWeaponLabel.SetActive(false);
    }


    public void buttonPressed()
    {
        presenter.buttonClicked();
    }

    public void addSoftMoneyDebug ()
    {
        presenter.addSoftMoneyDebug();
    }
    
    public void addHardMoneyDebug ()
    {
        presenter.addHardMoneyDebug();
    }

    public void resetGameDataDebug()
    {
        presenter.resetGameDataDebug();
    }

    public void addXpDebug(int value)
    {
        presenter.addXp(value);
    }

    public void resetXp()
    {
        presenter.resetXp();
    }
    /// <summary>
    /// xpValue is written straight to the slider, so it must lie within the slider's range; the
    /// debug label shows current over required, for example 40 and 100 give "40 / 100".
    /// </summary>
    public void updateXp (float xpValue, int levelValue, int xpCur, int xpReq)
    {
        xpSlider.value = xpValue;
        xpLevelLabel.text = levelValue.ToString();
        debugXPLabel.text = xpCur.ToString() + " / " + xpReq.ToString();
    }

    public void addLootBox()
    {
        presenter.addLootBox();
    }
    public void removeLootBox ()
    {
        presenter.removeLootBox();
    }

    public void showLootBox()
    {
        lootBoxScreen.SetActive(true);
    }
    public void hideLootBox()
    {
        lootBoxScreen.SetActive(false);
    }

    public void openLootBoxPressed()
    {       
        presenter.showLootBox();
    }

    public void closeLootBoxPressed()
    {
        presenter.hideLootBox();
    }

    public void collectLootBoxReward (LootBoxTypes.RewardType type)
    {
        presenter.collectLootBoxReward(type);
    }

    /// <summary>
    /// Only writes universalTime to the label; the weapon demo variant below also passes value to
    /// the presenter.
    /// </summary>
    public void saveEnergyTimerLastTimeChecked(double value, string universalTime)
    {
        energyTimerLabel.text = universalTime;
    }

    public void saveWeaponDemoTimerLastTimeChecked(double value, string universalTime)
    {
        weaponDemoTimerLabel.text = universalTime;
        presenter.saveWeaponDemoTimerLastTimeChecked(value);
    }

    public void restoreDefaultSettingsPressed ()
    {
        presenter.restoreDefaultSettings();
    }

    /// <summary>
    /// Inverted: true makes the ad-removal button non-interactable.
    /// </summary>
    public void checkAdButton(bool value)
    {
        adRemoveButton.interactable = (!value);
    }

    public void adRemovedWindow()
    {
        adRemovedModalWindowActivate();
    }

    public void inAppConnectionFailed()
    {
        inAppConnectionErrorModalWindowActivate();
    }

    public void adRemovePressed ()
    {
        presenter.adRemove();
    }

    public void addEnergy(int value)
    {
        presenter.addEnergy(value);
    }

    public void energyBuyPressed()
    {
        presenter.energyBuyPressed();
    }

    public void removeEnergy()
    {
        presenter.DecrementEnergy();
    }

    /// <summary>
    /// Example: value 3 and valueMax 5 put the slider at 3 and the label at "3/5".
    /// </summary>
    public void updateEnergyBar(int value, int valueMax)
    {
        energySlider.value = value;
        sliderValueLabel.text = value + "/" + valueMax;
    }

    /// <summary>
    /// Only value is shown; valueMax is not used in the text.
    /// </summary>
    public void updateWeaponDemoTimer(int value, int valueMax)
    {
        weaponDemoTimerLabel.text = value.ToString();
    }

    public void showEnergyError()
    {
        showEnergyError(null);
    }

    /// <summary>
    /// A null _action is replaced by one that does nothing before it reaches the window.
    /// </summary>
    public void showEnergyError(UnityAction _action)
    {
        energyErrorModalWindowActivate((_action != null) ? _action : delegate { return; });
    }


    /// <summary>
    /// Hands the action to choice1Button together with energyIcon and the localized text for key
    /// no_energy.
    /// </summary>
    private void energyErrorModalWindowActivate(UnityAction _action)
    {
        energyModalWindow.choice1Button(
            _action,
            energyIcon, GetLocalizedLabel.getLabel("no_energy")
        );
    }

    private void energyOkAction()
    {

    }

    /// <summary>
    /// Builds a one-button array whose button has an empty title and runs inAppConnectionOkAction,
    /// then shows it through the static NetworkErrorModalWindow.Show with an empty string.
    /// </summary>
    private void inAppConnectionErrorModalWindowActivate()
    {
        AbstractModalWindow.ButtonElement[] buttons = new AbstractModalWindow.ButtonElement[]
        {
            new AbstractModalWindow.ButtonElement() { title = string.Empty, action = inAppConnectionOkAction }
        };
        NetworkErrorModalWindow.Show(string.Empty, buttons);
    }

    private void inAppConnectionOkAction()
    {

    }

    /// <summary>
    /// A new UnityAction is created on every call and kept in okAdRemovedAction; the question text
    /// is set from key ad_removed before the button is wired.
    /// </summary>
    private void adRemovedModalWindowActivate()
    {
        okAdRemovedAction = new UnityAction(adRemovedAction);
        inAppAdRemovedWindow.question.text = Localization.value("ad_removed", string.Empty);

        inAppAdRemovedWindow.choice1ButtonSimple(
            okAdRemovedAction
        );
    }

    private void adRemovedAction()
    {

    }

    public void languageChanged (string value)
    {
        presenter.languageChanged(value);
    }

    /// <summary>
    /// Only the codes "RU" and "EN" are recognized; any other value leaves both toggles as they
    /// are.
    /// </summary>
    public void showLanguageChanged(string value)
    {
        if (value == "RU")
        {
            if (!russianToggle.isOn)
                russianToggle.isOn = true;
        }
        else if (value == "EN")
        {
            if (!englishToggle.isOn)
                englishToggle.isOn = true;
        }     
    }

    /// <summary>
    /// The popup is deactivated two seconds after its unload animation starts; Invoke finds
    /// hidePopup by its name string, so renaming that method breaks this without a compile error.
    /// </summary>
    private void hideLanguagePopup()
    {
        UIAnimations.unloadScreen(languagePopup);
        Invoke("hidePopup", 2.0f);
    }

    private void hidePopup()
    {
        languagePopup.SetActive(false);
    }

    public void clickSound()
    {
        soundSource.clip = sounds.Click;
        soundSource.Play();
    }

    /// <summary>
    /// Every case only swaps the clip and the single Play call follows the switch; a value outside
    /// the listed cases keeps the previous clip and plays it again.
    /// </summary>
    public void playSound (SoundType type)
    {
        switch (type)
        {
            case SoundType.EnergyGain:
                soundSource.clip = sounds.EnergyGain;
                break;
            case SoundType.LevelUp:
                soundSource.clip = sounds.LevelUp;
                break;
            case SoundType.OpenCase:
                soundSource.clip = sounds.OpenCase;
                break;
            case SoundType.GainReward:
                soundSource.clip = sounds.GainReward;
                break;
            case SoundType.BackButton:
                soundSource.clip = sounds.BackButton;
                break;
            case SoundType.RestoreSettings:
                soundSource.clip = sounds.RestoreSettings;
                break;
            case SoundType.GunBuySecondary:
                soundSource.clip = sounds.GunBuySecondary;
                break;
            case SoundType.GunBuyMain:
                soundSource.clip = sounds.GunBuyMain;
                break;
            case SoundType.GunBuySpecial:
                soundSource.clip = sounds.GunBuySpecial;
                break;
            case SoundType.BuyAmmo:
                soundSource.clip = sounds.BuyAmmo;
                break;
            case SoundType.ModalWindow:
                soundSource.clip = sounds.ModalWindow;
                break;
            case SoundType.BuyGrenade:
                soundSource.clip = sounds.BuyGrenade;
                break;
        }
        soundSource.Play();
    }

    public void backButtonPressed()
    {
        presenter.backPressed();
    }

    public void freeModeButtonPressed()
    {
        presenter.freeScreenPressed();
    }

    public void marketButtonPressed ()
    {
        presenter.marketPressed();
    }

    public void marketWeaponsPressed()
    {
        presenter.marketWeaponsPressed();
    }

    public void characterPressed()
    {
        presenter.characterPressed();
    }

    /// <summary>
    /// The type is stored on marketView before the presenter is told, so it is already set when the
    /// presenter acts on the press.
    /// </summary>
    public void weaponWheelScreenPressed(string type)
    {
        marketView.weaponWheelType = type;
        presenter.showWeaponWheePressed();
    }

    public void marketFromBriefingPressed (WeaponObject weapon)
    {
        presenter.marketFromBriefingPressed(weapon);
    }

    public void moreButtonPressed()
    {
        showMore();
    }

    public void briefingButtonPressed ()
    {
        presenter.briefingPressed(briefingScreen);
    }

    /// <summary>
    /// The first-session metric is sent before the presenter gets the press; playPressed is called
    /// with null.
    /// </summary>
    public void playButtonPressed()
    {
        ReportFstTimePlayButton();
        presenter.playPressed(null);
    }

    public void settingsButtonPressed ()
    {
        presenter.settingsPressed(settingsScreen);
    }

    public void toggleBloomEffect (bool value)
    {
    }

    public void toggleContrastEffect (bool value)
    {
    }

    public void hideScrollViews ()
    {
        container.downButtonsMainMenuPanel.SetActive(false);
    }

    /// <summary>
    /// Shows the main screen first, then turns off the blur, market, settings and loading elements.
    /// </summary>
    public void backToMenu() 
    {
        showMainScreen();
        backgroundBlur.SetActive(false);
        hideMarketScreen();
        hideSettingsScreen();
        hideLoading();
    }

    /// <summary>
    /// The outline is switched the other way from interactability, so it shows while the button is
    /// disabled; this needs an Outline on the button or one of its children.
    /// </summary>
    public void toggleMarketButton (bool value)
    {
        marketButton.interactable = value;
        marketButton.transform.GetComponentInChildren<Outline>().enabled = !value;
    }

    public void showMarket ()
    {
        showMarketScreen();
        hideBriefingScreen();
        HideCampaignSelectionScreen();
        hideMainScreen();
    }

    /// <summary>
    /// Looks up the PromoSDK object in the scene on every call and opens it with the argument
    /// "Menu".
    /// </summary>
    public void showMore()
    {
        PromoSDK promo = FindObjectOfType<PromoSDK>();
        promo.OpenBrowser("Menu");
    }

    public void showBriefing ()
    {
        showBriefingScreen();
    }

    /// <summary>
    /// Deactivating and reactivating resetToDefaultsButton in the same call makes Unity run
    /// OnDisable and then OnEnable on its components, so whatever they set up on enable is redone
    /// each time settings open.
    /// </summary>
    public void showSettings()
    {
        showSettingsScreen();
        marketButton.gameObject.SetActive(false);
        hideMainScreen();
        resetToDefaultsButton.SetActive(false);
        resetToDefaultsButton.SetActive(true);
    }

    /// <summary>
    /// Flips the given object's active state.
    /// </summary>
    public void testModalVindow(GameObject go)
    {
        if (go.active)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }
    }

    public void autoAimPressed()
    {
        presenter.autoAimPressed(autoAimToggle.isOn);
    }

    /// <summary>
    /// Sets the toggle to match value.
    /// </summary>
    public void updateAutoAimToggle(bool value)
    {
        if (value)
        {
            autoAimToggle.isOn = true;
        }
        else
        {
            autoAimToggle.isOn = false;
        }
    }

    public void ShowCampaignSelection()
    {
    }
    public void showLevelSelection ()
    {
    }



    public void energyButtonPressed ()
    {
        presenter.showEnergyPanel();
    }

    /// <summary>
    /// With no network all three buy labels get the localized buyMarket text; otherwise each label
    /// gets the store price of the product the presenter returns for button index 1, 2 or 3 of this
    /// type.
    /// </summary>
    public void currencyButtonPressed (string type)
    {
        InAppManager inApp = MainProcessLogic.instance.inapManager;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            inappBuyLabel1.text = GetLocalizedLabel.getLabel("buyMarket");
            inappBuyLabel2.text = GetLocalizedLabel.getLabel("buyMarket");
            inappBuyLabel3.text = GetLocalizedLabel.getLabel("buyMarket");
        }
        else
        {
            inappBuyLabel1.text = inApp.GetLocalizedPriceById(
                presenter.GetInapProductByButtonIndex(type, 1)
            );
            inappBuyLabel2.text = inApp.GetLocalizedPriceById(
                presenter.GetInapProductByButtonIndex(type, 2)
            );
            inappBuyLabel3.text = inApp.GetLocalizedPriceById(
                presenter.GetInapProductByButtonIndex(type, 3)
            );
        }


        // Only "soft" and "hard" change the sprites; the fourth image reuses the third sprite in
        // both cases, and any other type keeps the current sprites but still reaches the presenter
        // below.
        if (type == "soft")
        {
            currencyImage1.sprite = currencySpriteSoft1;
            currencyImage2.sprite = currencySpriteSoft2;
            currencyImage3.sprite = currencySpriteSoft3;
            currencyImage4.sprite = currencySpriteSoft3;
            foreach (Image image in currencyTypeIcons)
            {
                image.sprite = currencyTypeIconSoft;
            }
        }
        if (type == "hard")
        {
            currencyImage1.sprite = currencySpriteHard1;
            currencyImage2.sprite = currencySpriteHard2;
            currencyImage3.sprite = currencySpriteHard3;
            currencyImage4.sprite = currencySpriteHard3;
            foreach (Image image in currencyTypeIcons)
            {
                image.sprite = currencyTypeIconHard;
            }
        }

        presenter.currencyScreenPressed(type);
    }

    public void freeScreenPressed ()
    {
        presenter.freeScreenPressed();
    }
    /// <summary>
    /// Hides the character model; hideFree does not turn it back on.
    /// </summary>
    public void showFree ()
    {
        freeScreen.SetActive(true);
        characterModel.SetActive(false);
    }

    public void hideFree ()
    {
        freeScreen.SetActive(false);
    }

    public void rewardSoft ()
    {
        presenter.rewardSoft();
    }

    public void rewardHard ()
    {
        presenter.rewardHard();
    }

    /// <summary>
    /// Forwards a fixed amount of 10 to currencyBuyPressed.
    /// </summary>
    public void rewardEnergy()
    {
        presenter.currencyBuyPressed(10);
    }
    

    public void RewardEnergyButtonPressed()
    {
        presenter.RewardEnergyButtonPressed();
    }

    /// <summary>
    /// Resets the scroll position, then fills the receive labels; only the first has no "+ "
    /// prefix, so recieve2 of 500 shows "+ 500".
    /// </summary>
    public void showCurrency (string cost1, string cost2, string cost3, string cost4, int recieve1, int recieve2, int recieve3, int recieve4)
    {
        currencyScreenContent.anchoredPosition = currencyContentAnchoredPosition;
        currencyRecieveLabel1.text = recieve1.ToString();
        currencyRecieveLabel2.text = "+ "+ recieve2.ToString();
        currencyRecieveLabel3.text = "+ " + recieve3.ToString();
        currencyRecieveLabel4.text = "+ " + recieve4.ToString();
        showCurrencyScreen();
    }

    public void currencyBuyPressed (int amount)
    {
        presenter.currencyBuyPressed(amount);
    }

    public void buyCurrencyPressed(string type)
    {
        presenter.buyCurrency(type);
    }

    public void updateCurrency ()
    {
        marketView.getMoneyValues();
    }

    public void loadFreeMode ()
    {
    }

    /// <summary>
    /// Loading itself is done by the loading screen on ServiceCanvas.
    /// </summary>
    public void loadGame (string _levelName, bool isAdsEnabled)
    {
        ServiceCanvas.instance.container.loadingScreen.loadLevel(_levelName, isAdsEnabled);
    }

    public void hideLoading ()
    {
        loading.SetActive(false);
    }

    /// <summary>
    /// Hides the briefing screen and slides the top bar out; it does not activate the loading
    /// object.
    /// </summary>
    public void showLoading ()
    {
        hideBriefingScreen();
        hideBackButton();
    }


    /// <summary>
    /// The float from the slider is truncated to an int, so 1.0 becomes 1 and 0.9 becomes 0.
    /// </summary>
    public void toggleSoundState (float value)
    {
        int n = (int)value;
        presenter.soundStateChanged(n);
    }

    public void toggleMusicState(float value)
    {
        int n = (int)value;
        presenter.musicStateChanged(n);
    }

    public void levelSelected (int index)
    {
        presenter.levelSelected(index);
    }

    /// <summary>
    /// Hides the back button, briefing, currency, free, campaign, main, market and settings
    /// screens, in that order.
    /// </summary>
    public void hideAllScreens ()
    {
        hideBackButton();
        hideBriefingScreen();
        hideCurrencyScreen();
        hideFree();
        HideCampaignSelectionScreen();
        hideMainScreen();
        hideMarketScreen();
        hideSettingsScreen();
    }

    public void volumeChanged (float value)
    {
        presenter.volumeChanged(value);
    }

    /// <summary>
    /// Sets both the global AudioListener.volume and soundSource.volume to the same value;
    /// showSoundStateCheckBox also sets soundSource.volume, so whichever of the two runs last
    /// decides it.
    /// </summary>
    public void showVolumeValue (float value)
    {
        AudioListener.volume = value;
        soundSource.volume = value;
        volumeSlider.gameObject.GetComponent<Slider>().value = value;
    }

    /// <summary>
    /// Truncated to an int before the presenter gets it, as in toggleSoundState.
    /// </summary>
    public void setQualityLevel (float value)
    {
        int n = (int)value;
        presenter.qualityChanged(n);
    }

    public void changeResolutionPressed (float value)
    {
        int n = (int)value;
        presenter.resolutionChanged(n);
    }

    public void setShadowsPressed ()
    {
        Debug.Log("Shadows changed");
        presenter.shadowsChanged();
    }

    public void setDifficultyPressed (float value)
    {
        int n = (int)value;
        presenter.difficultyChanged(n);
    }

    public void setSensitivityPressed (float value)
    {
        presenter.sensitivityChanged(value);
    }

    public void showResolutionLevel (int value)
    {
        resolutionSlider.value = value;
    }

    public void showQualityLevel (int value)
    {
        qualitySlider.value = value;
    }

    /// <summary>
    /// Inverted mapping: shadows on puts the slider at 0, shadows off at 1.
    /// </summary>
    public void showShadowsCheckbox (bool value)
    {
        if (value == true)
        {
            shadowsToggle.value = 0;
        }
        if (value == false)
        {
            shadowsToggle.value = 1;
        }
    }

    /// <summary>
    /// Fixed text labels exist only for 0, 1 and 2; any other value moves the slider but keeps the
    /// previous label.
    /// </summary>
    public void showDifficultyLevel (int value)
    {
        difficultySlider.value = value;
        if (value == 0)
        {
            difficultyLabel.text = "Низкая";
        }
        if (value == 1)
        {
            difficultyLabel.text = "Средняя";
        }
        if (value == 2)
        {
            difficultyLabel.text = "Сложная";
        }
    }

    public void showSensitivityLevel (float value)
    {
        sensitivitySlider.value = value;
    }

    /// <summary>
    /// 1 means on; any other value mutes soundSource and sets the toggle to 0.
    /// </summary>
    public void showSoundStateCheckBox(int value)
    {
        if (value == 1)
        {
            soundSource.volume = 1;
            soundToggle.value = 1;
        }
        else
        {
            soundSource.volume = 0;
            soundToggle.value = 0;
        }
    }

    /// <summary>
    /// 1 means on; any other value disables the music AudioSource component, which stops its
    /// playback.
    /// </summary>
    public void showMusicStateCheckbox(int value)
    {
        if (value == 1)
        {
            musicToggle.value = 1;
            musicAudio.enabled = true;
        }
        else
        {
            musicToggle.value = 0;
            musicAudio.enabled = false;
        }
    }

    /// <summary>
    /// During the menu tutorial the top bar is not slid in.
    /// </summary>
    private void showBackButton ()
    {
        if (tutorial.isTutorial)
        {
        }
        else
        {
            UIAnimations.topBarSlideIn(topBar.gameObject);
        }
    }

    /// <summary>
    /// When showing, the bar is first moved to the last sibling so it draws above its siblings,
    /// then slid in.
    /// </summary>
    public void ShowTopPanel(bool _state)
    {
        if (_state)
        {
            topBar.transform.SetAsLastSibling();
            UIAnimations.topBarSlideIn(topBar.gameObject);
        }
        else
        {
            UIAnimations.topBarSlideOut(topBar.gameObject);
        }
    }

    public void  hideBackButton ()
    {
        UIAnimations.topBarSlideOut(topBar.gameObject);
    }

    private void showSettingsScreen ()
    {
        languagePopup.SetActive(false);
        backgroundBlur.SetActive(true);
        showBackButton();
        UIAnimations.loadScreen2(settingsScreen);
        Debug.Log("Settings shown");
    }

    /// <summary>
    /// settingsScreen is deactivated before its unload animation is started.
    /// </summary>
    private void hideSettingsScreen ()
    {
        backgroundBlur.SetActive(false);
        settingsScreen.SetActive(false);
        hideBackButton();
        UIAnimations.unloadScreen2(settingsScreen);
    }

    /// <summary>
    /// Closes the campaign screen, fades background2 in and the blur out, then shows the bottom
    /// buttons and slides the top bar out.
    /// </summary>
    private void showMainScreen ()
    {
        HideCampaignSelectionScreen();
        UIAnimations.objectFadeInAlpha(background2.gameObject);
        UIAnimations.backgroundBlackFadeOut(backgroundBlur.gameObject);

        container.downButtonsMainMenuPanel.SetActive(true);
        hideBackButton();
    }

    /// <summary>
    /// Mirror of showMainScreen: fades background2 out, blur in, and hides the bottom buttons.
    /// </summary>
    private void hideMainScreen ()
    {
        UIAnimations.objectFadeOutAlpha(background2.gameObject);
        UIAnimations.backgroundBlackFadeIn(backgroundBlur.gameObject);

        container.downButtonsMainMenuPanel.SetActive(false);
    }

    private void showMarketScreen ()
    {
        HideCampaignSelectionScreen();
        showBackButton();
        marketButton.gameObject.SetActive(false);
    }

    private void hideMarketScreen ()
    {
    }

    private void marketGameObjectDisable ()
    {
    }

    private void HideCampaignSelectionScreen ()
    {
    }

    /// <summary>
    /// Starts the unload animation and deactivates the screen right away in the same call.
    /// </summary>
    private void hideLevelSelectionScreenOld ()
    {
        UIAnimations.unloadScreen(levelSelectionScreen);

        levelSelectionScreen.SetActive(false);
    }

    /// <summary>
    /// The load animation is started before the screen is set active.
    /// </summary>
    public void showBriefingScreen ()
    {
        hideMarketScreen();
        HideCampaignSelectionScreen();
        UIAnimations.loadScreen(briefingScreen);
        briefingScreen.SetActive(true);
    }

    private void briefingScreenGameObjectDisable ()
    {
        briefingScreen.SetActive(false);
    }

    public void hideBriefingScreen ()
    {
        briefingScreen.SetActive(false);
    }

    /// <summary>
    /// The currency screen is shown by the presenter, not by this view.
    /// </summary>
    private void showCurrencyScreen ()
    {
        presenter.ShowCurrencyScreen();
    }

    private void hideCurrencyScreen ()
    {
        backgroundBlur.SetActive(false);
        currencyScreen.SetActive(false);
    }

    /// <summary>
    /// Called from Start. A pending new level shows only the new-level panel; otherwise, for
    /// example at level 4 with sniperrifle not bought, the sniper offer appears, while at level 3
    /// it does not. The cast requires the presenter to be a MainMenuPresenter, and the weapons
    /// lookup requires a "sniperrifle" entry.
    /// </summary>
    public void CheckLevelUp ()
    {
        GameData.XP xp = presenter.getGameData().xp;
        if (xp.newLevel)
        {
            container.newLevelPanel.NewLevel(presenter.getGameData());
        }
        else
        {
            if (xp.getCurrentLevel() > 3 && !presenter.getGameData().weapons["sniperrifle"].isBought)
            {
                OffersPanels.instance.Show(OffersPanels.instance.container.sniperRifleOffer);
            }
            ((MainMenuPresenter)presenter).GoldGunOffer();
            // The OpenMainMenuMap component is optional; its flag is set only when
            // MainProcessLogic carries one.
            var ref4Tutorial = MainProcessLogic.instance.GetComponent<OpenMainMenuMap>();
            if (ref4Tutorial != null)
            {
                ref4Tutorial.activateFlag = true;
            }
            FireMainTutorialScript();
        }
    }

    /// <summary>
    /// The tutorial starts only once the first level is complete and the menu tutorial has not been
    /// completed.
    /// </summary>
    private void FireMainTutorialScript()
    {
        if (presenter.getGameData().firstLevelComplete && !presenter.getGameData().mainMenuTutorialComplete)
            container.mainmenuTutorial.StartTutorial();
    }


    /// <summary>
    /// Static, so it outlives scene reloads within one process; the metric is sent at most once per
    /// run, and only while userGameSession is below 2.
    /// </summary>
    private static bool fstLaunchFlagShown = false;

    private void ReportFstLaunch()
    {
        if (!fstLaunchFlagShown)
        {
            fstLaunchFlagShown = true;
            if (MainProcessLogic.instance.userGameSession < 2)
            {
                ApplicationMetrica.FstSessionLogedEvent("First Session [step 2] Игра запущена");
            }
        }
    }

    /// <summary>
    /// Same once-per-process rule as fstLaunchFlagShown, for the first press of the play button.
    /// </summary>
    private static bool playButFlagShown = false;

    private void ReportFstTimePlayButton()
    {
        if (!playButFlagShown)
        {
            playButFlagShown = true;
            if (MainProcessLogic.instance.userGameSession < 2)
            {
                ApplicationMetrica.FstSessionLogedEvent("First Session [step 3] Нажата кнопка плей");
            }
        }
    }


    /// <summary>
    /// By default the presenter is asked to hide the previous window.
    /// </summary>
    public void OpenPanel(GameObject _gameObject, bool _hidePrevWindow = true)
    {
        presenter.OpenPanel(_gameObject, _hidePrevWindow);
    }

    public void ToPlayMenu()
    {
        playButtonPressed();
    }

    /// <summary>
    /// When shown, the blank screen is moved to the last sibling so it draws above its siblings;
    /// hiding only deactivates it.
    /// </summary>
    public void BlankScreen(bool _state)
    {
        if(_state)
        {
            container.blankScreen.transform.SetAsLastSibling();
        }
        container.blankScreen.SetActive(_state);
    }
}
