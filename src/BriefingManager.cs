/*
 * Drives the pre-mission briefing screen. It shows the selected secondary, main and special weapon
 * and the grenade, medkit and gang counts. The player can cycle weapons and buy ammo, grenades and
 * gang members with soft or hard currency, or earn them by watching ads. initialize must run
 * before Start, because Start reads the GameData that initialize fetches from the presenter. After
 * Start splits the market's weapons into three category arrays, every change follows one path:
 * update the selection index or count, copy it into gameData, save through the presenter and
 * redraw with updateView. Ad rewards arrive either through a callback passed to
 * Monetization.ShowAd or through the Appodeal listener methods, which call adWatched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


public class BriefingManager : MonoBehaviour,IInterstitialAdListener, INonSkippableVideoAdListener
{
    
    [System.Serializable]
    public class Container : AbstractComponentContainer
    {
        /// <summary>
        /// Text that showMedkitSlot writes the medkit count into.
        /// </summary>
        public Text medkitAmountTextComponent;
    }

    /// <summary>
    /// Grenades added each time changeGrenadesAmount runs, whether from a soft purchase or an ad
    /// callback; it is private, so it is not set in the Inspector.
    /// </summary>
    int grenadeIncreaseAmount = 1;
    
    public Container container;
    IMainMenuView view;
    IMainMenuPresenter presenter;
    public MarketView market;
    GameData gameData;
    //Our S&P main engine for update and showing all information on the player's secondary wepon window

    public Color32 weaponAvailableColor;
    public Color32 weaponUnavailiableColor;
    //Colors for available and unavailable weapons
    private WeaponObject[] weapons;
    //Full weapon array for sorting to categories

    public GameObject secondaryBuyButton, mainBuyButton, specialBuyButton;
    //buy buttons for available and booth unavailiable slots

    #region ui&slots
    public Text softMoneyAmount, hardMoneyAmount, ammoAmountModalWindow, ammoCostModalWindow;
    public Image secondaryWaeaponSlot, mainWaeaponSlot, specialWaeaponSlot;
    /// <summary>
    /// Indices into the three category arrays, not into the full market array. They are restored
    /// from and written back to gameData, so they only point at the same weapon while the category
    /// arrays keep their order and length.
    /// </summary>
    int secondaryWeaponSelected, mainWeaponSelected, specialWeaponSelected;
    /// <summary>
    /// Filled by SetupWeaponsToCategories in Start, replacing whatever the Inspector held.
    /// </summary>
    public WeaponObject[] secondaryWeaponArray, mainWeaponArray, specialWeaponArray;
    public Text secondaryWeaponAmmo, mainWeaponAmmo, specialWeaponAmmo;
    /// <summary>
    /// gangIncreaseAmount is added per gang purchase in either currency. The two costs decide which
    /// modal buttons are enabled and are passed to the money change calls.
    /// </summary>
    public int gangIncreaseAmount, gangCostSoft, gangCostHard;
    public int grenadeAmountMax = 15;
    public int grenadeCostHard;
    //Public variables what we need to put into slots and prices
    string ammoAdType;


    public GameObject secondaryWeaponLock, mainWeaponLock, specialWeaponLock;
    public GameObject secondaryWeaponAmmoWindow, mainWeaponAmmoWindow, specialWeaponAmmoWindow;
    public Text gangAmountLabel, grenadesAmountLabel;
    /// <summary>
    /// gangAmountMax caps how many owned members can be selected for a mission. The two Overall
    /// values cap ownership by disabling the get-more buttons. With gangAmountMax 6, owning 10
    /// still allows only 6 to be selected.
    /// </summary>
    public int gangAmountMax = 6;
    public int gangAmountMaxOverall = 100;
    public int grenadeAmountMaxOverall = 100;
    /// <summary>
    /// Working copies of the saved counts; each change writes them back into gameData before
    /// saving.
    /// </summary>
    int gangAmount, grenadeAmount;
    int gangSelected;
    public Button getMoreGang, getMoreGrenades, getMoreSecondaryWeaponAmmo, getMoreMainWeaponAmmo, getMoreSpecialWeaponAmmo,
        gangMinus, gangPlus;
    //Slot, where we showing, selecting and using available weapons. Determined by categories
    #endregion

    #region purchase
    public int grenadesBuyAmount;
    /// <summary>
    /// Amount adWatched adds for a gang ad reward.
    /// </summary>
    public int gangBuyAmount;
    public int ammoBuyAmount;
    //Amounts, what player's purchasing with the ad.
    #endregion
    #region modal window variables
    public BuyGangModalWindow gangBuyModalWindow;
    public BuyGrenadesModalWindow grenadesBuyModalWindow;
    public BuyAmmoModalWindow ammoModalWindow;
    #endregion
    //Fields for pop-up modal Windows for item purchaes
    UnityAction gangSoftPurchaseAction;
    /// <summary>
    /// Delegates handed to the modal windows; they are rebuilt each time a window is opened.
    /// </summary>
    UnityAction gangHardPurchaseAction;
    UnityAction ammoSoftPurchaseAction;
    UnityAction ammoHardPurchaseAction;
    UnityAction grenadeSoftPurchaseAction;
    UnityAction grenadeHardPurchaseAction;
    //Actions, what are executing after player's pressing pop-up window buttons
    #region modal window labels
    public Text gangBuyAmountLabel;
    public Text grenadeBuyAmountLabel;
    string purchaseGangType;
    string purchaseAmmoType;
    string purchaseGrenadeType;
    #endregion

    public GameObject playButton;

    /// <summary>
    /// Weapon whose ammo window is open. ammoModalWindowActivate sets it and purchaseAmmoSoft reads
    /// it, so the window must be opened before its soft button is pressed.
    /// </summary>
    WeaponObject selectedWeapon;

    public MenuTutorialView tutorial;

    /// <summary>
    /// Read from the "throwweapon" ability entry and rounded to the nearest integer each time it is
    /// accessed, so it always reflects the current ability set.
    /// </summary>
    private int grenadeCostSoft
    {
        get
        {
            return Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName("throwweapon").softWeaponCost);
        }
    }

    public BriefingManager() {
    }

    public enum AdPurchaseType
    {
        ammo,
        grenades,
        gang        
    }

    /// <summary>
    /// Tells adWatched which reward to grant when an Appodeal callback fires; purchaseGang and
    /// purchaseAmmoAds set it before showing an ad.
    /// </summary>
    AdPurchaseType adPurchaseType;
    /// <summary>
    /// Only the grenade and gang counts are copied here; the weapon indices are read later in Start
    /// from the same gameData.
    /// </summary>
    public void initialize(IMainMenuView view, IMainMenuPresenter presenter)
    {
        this.view = view;
        this.presenter = presenter;
        gameData = presenter.getGameData();
        //Calling for Presenter to get saved player's progression

        grenadeAmount = gameData.grenadeAmount;
        gangAmount = gameData.gangAmount;
        gangSelected = gameData.gangSelected;
        //Initialize amounts of grenades and gang memeber
    }
    //Initialize method are called in mainMenuView
    
    void Start()
    {
        secondaryWeaponSelected = gameData.secondarySelectedWeapon;
        mainWeaponSelected = gameData.mainSelectedWeapon;
        specialWeaponSelected = gameData.specialSelectedWeapon;
        // The category arrays must exist before saveSelectedWeapons and updateView index into
        // them.
        weapons = market.weaponObjects;
        SetupWeaponsToCategories(); //Splitting weapons to categories
        saveSelectedWeapons();
        //Saving weapons
        saveData();
        //Saving gang and grenade amounts
        updateView();
        //Updating view
    }

    void Update()
    {

    }
    
    /// <summary>
    /// Both labels must be assigned; if either one is missing, neither is updated.
    /// </summary>
    public void setMoneyAmounts()
    {
        if (softMoneyAmount != null && hardMoneyAmount != null)
        {
            softMoneyAmount.text = gameData.getSoftMoneyAmount().ToString();
            hardMoneyAmount.text = gameData.getHardMoneyAmount().ToString();
            //Updating money amount UI
        }
    }
    
    /// <summary>
    /// Besides redrawing, this calls saveSelectedWeapons, which rebuilds the selection list and
    /// saves it, so every refresh also persists data.
    /// </summary>
    public void updateView()
    {
        setMoneyAmounts();

        showSecondaryWeaponSlot();
        showMainWeaponSlot();
        showSpecialWeaponSlot();
        showGrenadeSlot();
        showMedkitSlot();
        showGangSlot();
        //Showing the weapon slots

        saveSelectedWeapons();
        //Saving selected weapons

        playButtonCheck();
        // We check, do we have available weapons to play, and if not, play button is not active
    }
    /// <summary>
    /// The play button is shown when at least one of the three selected weapons passes
    /// CheckWeaponAble. Default weapons are not part of this check.
    /// </summary>
    private void playButtonCheck()
    {
        bool play = false;

        WeaponObject sec = secondaryWeaponArray[secondaryWeaponSelected];
        WeaponObject main = mainWeaponArray[mainWeaponSelected];
        WeaponObject spec = specialWeaponArray[specialWeaponSelected];

        if (CheckWeaponAble(sec) || CheckWeaponAble(main) || CheckWeaponAble(spec))
        {
            play = true;
        }

        playButton.SetActive(play);

    }

    /// <summary>
    /// All three conditions must hold: available, bought, and at least one round of ammo.
    /// </summary>
    private bool CheckWeaponAble(WeaponObject _wobject)
    {
        if (!_wobject.isAvailable || !_wobject.bought || _wobject.ammo < 1)
        {
            return false;
        }
        
        return true;

    }

    /// <summary>
    /// Rebuilds the list from scratch and keeps only bought selections. For example, a bought
    /// secondary, an unbought main and a bought special give two names, and the default weapons are
    /// then appended.
    /// </summary>
    public void saveSelectedWeapons()
    {
        WeaponObject secSelected = secondaryWeaponArray[secondaryWeaponSelected];
        WeaponObject mainSelected = mainWeaponArray[mainWeaponSelected];
        WeaponObject specSelected = specialWeaponArray[specialWeaponSelected];
        gameData.selectedWeapons = new List<string>();
        if (secSelected.bought)
            gameData.selectedWeapons.Add(secSelected.weaponName);

        if (mainSelected.bought)
            gameData.selectedWeapons.Add(mainSelected.weaponName);

        if (specSelected.bought)
            gameData.selectedWeapons.Add(specSelected.weaponName);

        //Add selected weapons into selectedWeapons array, to var playables on levels
        playButtonCheck();
        // SaveSelectedWeaponIndex saves on its own, so together with the final saveData the game
        // data is written twice here.
        SaveSelectedWeaponIndex();
        // Must run after the list is replaced above. Default weapons are left out of the category
        // arrays, so this is the only way they reach selectedWeapons.
        AddDefaultWeapons();

        saveData();
    }

    /// <summary>
    /// weapons stays null until Start, so calls made earlier add nothing. The Contains check keeps
    /// each name in the list once.
    /// </summary>
    void AddDefaultWeapons()
    {
        if (weapons == null)
            return;
        foreach (WeaponObject weapon in weapons)
        {
            if (weapon.isDefaultWeapon)
            {
                if (!gameData.selectedWeapons.Contains(weapon.weaponName))
                    gameData.selectedWeapons.Add(weapon.weaponName);
            }
        }
    }

    /// <summary>
    /// A bought weapon opens its ammo window; an unbought one sends the player to that weapon's
    /// market page. A type other than the three slot names leaves the newly created WeaponObject in
    /// place.
    /// </summary>
    public void showWeaponDetails(string type)
    {
        WeaponObject weapon = new WeaponObject();

        if (type == "secondary")
        {

            weapon = secondaryWeaponArray[secondaryWeaponSelected];

        }

        if (type == "main")
        {
            
            weapon = mainWeaponArray[mainWeaponSelected];
            

        }

        if (type == "special")
        {
            
            weapon = specialWeaponArray[specialWeaponSelected];
            
        }

        //Initialize selected weapon and giving data to it


        if (weapon.bought)
        {
           
            ammoModalWindowActivate(weapon);
            
        }
        else
        {
            view.marketFromBriefingPressed(weapon);
        }
    }

    /// <summary>
    /// The get-more button is enabled only below grenadeAmountMaxOverall; with the default of 100,
    /// a count of 100 disables it.
    /// </summary>
    public void showGrenadeSlot()
    {
        if (grenadeAmount < grenadeAmountMaxOverall)
        {
            getMoreGrenades.interactable = true;
        }
        else
        {
            getMoreGrenades.interactable = false;
        }
               
        grenadesAmountLabel.text = grenadeAmount.ToString();
        
    }

    /// <summary>
    /// Refreshes the count label and rebuilds both purchase delegates. Each currency button is
    /// enabled when that balance is at least the matching cost, so a soft balance of 200 against
    /// gangCostSoft 200 enables the soft button.
    /// </summary>
    private void gangModalWindowActivate()
    {
        gangBuyAmountLabel.text = ": " + gangAmount;
        gangSoftPurchaseAction = () => purchaseGangSoft();
        gangHardPurchaseAction = () => purchaseGangHard();
        bool softCheck;
        if (this.gameData.getSoftMoneyAmount() >= this.gangCostSoft)
        {
            softCheck = true;
        }
        else
        {
            softCheck = false;
        }
        bool hardCheck;
        if (this.gameData.getHardMoneyAmount() >= this.gangCostHard)
        {
            hardCheck = true;
        }
        else
        {
            hardCheck = false;
        }
        this.gangBuyModalWindow.choice3ButtonsCheck(this.gangSoftPurchaseAction, this.gangHardPurchaseAction, new UnityAction(this.closePurchaseWindow), softCheck, hardCheck);
    }

    /// <summary>
    /// Only a soft purchase is offered here; the fourth argument passed to choice2ButtonsCheck is
    /// always false.
    /// </summary>
    private void grenadeModalWindowActivate()
    {
        this.grenadeBuyAmountLabel.text = ": " + this.grenadeAmount;
        this.grenadeSoftPurchaseAction = new UnityAction(this.purchaseGrenadeSoft);
        bool enableIfSoft;
        if (this.gameData.getSoftMoneyAmount() >= this.grenadeCostSoft)
        {
            enableIfSoft = true;
        }
        else
        {
            enableIfSoft = false;
        }
        this.grenadesBuyModalWindow.choice2ButtonsCheck(this.grenadeSoftPurchaseAction, new UnityAction(this.closePurchaseWindow), enableIfSoft, false);
    }

    /// <summary>
    /// A full weapon opens nothing: with ammo 12 and ammoMaxAmount 12 the method returns before
    /// selectedWeapon is changed.
    /// </summary>
    private void ammoModalWindowActivate(WeaponObject weapon)
    {
        
        int ammoMax = weapon.ammoMaxAmount;
        int ammoAmount = weapon.ammo;
        if (ammoAmount >= ammoMax)
            return;

        selectedWeapon = weapon;

        ammoSoftPurchaseAction = () => purchaseAmmoSoft();
        bool enableOnSoft;
        if (this.gameData.getSoftMoneyAmount() >= this.selectedWeapon.ammoCostAmount)
        {
            enableOnSoft = true;
        }
        else
        {
            enableOnSoft = false;
        }
        this.ammoCostModalWindow.text = this.selectedWeapon.ammoCostAmount.ToString();
        this.ammoAmountModalWindow.text = this.selectedWeapon.ammo.ToString();
        this.ammoAmountModalWindow.text = weapon.ammo.ToString();
        // The soft button is enabled when the balance is at least ammoCostAmount.
        this.ammoModalWindow.choice2ButtonsCheck(this.ammoSoftPurchaseAction, new UnityAction(this.closePurchaseWindow), enableOnSoft, false);
    }
    //Activating pop-up modal windows
    public void buyGangPressed()
    {
        gangModalWindowActivate();
    }

    public void buyGrenadePressed()
    {
        grenadeModalWindowActivate();
    }

    /// <summary>
    /// Logs an analytics event, applies the grenade cost through changeSoftMoneyValue, adds and
    /// saves the grenade, then redraws the briefing.
    /// </summary>
    void purchaseGrenadeSoft()
    {
        ApplicationMetrica.LoggedEvent("Куплена граната");

        gameData.changeSoftMoneyValue(grenadeCostSoft);
        // No balance check happens here. The window stays open, and its soft button is checked
        // against the balance again after each buy.
        changeGrenadesAmount();

        updateView();
        // Rebuilds the window's label and delegate from the new grenade count.
        grenadeModalWindowActivate();
    }

    /// <summary>
    /// Shared by the soft purchase and the grenade ad callback. It adds grenadeIncreaseAmount,
    /// copies the count into gameData, saves, refills the grenade purchase window and plays the
    /// purchase sound. The count is not capped here; grenadeAmountMaxOverall only affects the
    /// get-more button in showGrenadeSlot.
    /// </summary>
    void changeGrenadesAmount()
    {
        grenadeAmount += grenadeIncreaseAmount;
        gameData.grenadeAmount = grenadeAmount;
        this.gameData.setGrenadesAmount();
        //Save current amount of grenades

        presenter.saveGameData(gameData);
        //Save whole gameData
        this.grenadesBuyModalWindow.modalPanelObject.GetComponent<GrenadePurchaseWindow>().FillData();
        view.playSound(MainMenuView.SoundType.BuyGrenade);
    }

    /// <summary>
    /// The purchase only happens if the current balance covers the cost; the button state below is
    /// recomputed either way.
    /// </summary>
    void purchaseAmmoSoft()
    {
        if (selectedWeapon.ammoCostAmount <= presenter.getGameData().getSoftMoneyAmount())
        {
            ApplicationMetrica.LoggedEvent("Куплены патроны");
            // Ammo is not clamped, so it can go past the maximum: ammo 8 with ammoIncreaseAmount 5
            // and a max of 12 gives 13.
            selectedWeapon.ammo += selectedWeapon.ammoIncreaseAmount;
            gameData.changeSoftMoneyValue(selectedWeapon.ammoCostAmount);
            //calculating and saving purchase ammo amount to the selected weapon

            saveAmmo();
            //Save that ammo
            presenter.saveGameData(gameData);
            //Save all game progression

            ammoAmountModalWindow.text = selectedWeapon.ammo.ToString();
            updateView();
            view.playSound(MainMenuView.SoundType.BuyAmmo);
        }

        int ammoMax = selectedWeapon.ammoMaxAmount;
        int ammoAmount = selectedWeapon.ammo;

        // Button 0 is the soft-purchase button. It ends up disabled if the next purchase costs
        // more than the balance or the weapon is now full, as with the 13-of-12 case above.
        ammoModalWindow.GetButton(0).interactable = true;
        if (selectedWeapon.ammoCostAmount > presenter.getGameData().getSoftMoneyAmount())
            ammoModalWindow.GetButton(0).interactable = false;

        if (ammoAmount >= ammoMax)
            ammoModalWindow.GetButton(0).interactable = false;

    }

    /// <summary>
    /// Adds gangIncreaseAmount to the owned count and passes gangCostSoft to changeSoftMoneyValue.
    /// The balance is only checked when the modal window sets its button state.
    /// </summary>
    void purchaseGangSoft()
    {
        Debug.Log("soft purchase");
        gangAmount += gangIncreaseAmount;
        gameData.gangAmount = gangAmount;
        //Calculation and saving amounts. So gang is not single weapon, it's like a gang army aka informants
        gameData.changeSoftMoneyValue(gangCostSoft);
        presenter.saveGameData(gameData);
        updateView();
    }

    
    /// <summary>
    /// Same as purchaseGangSoft, but uses the hard currency and gangCostHard.
    /// </summary>
    void purchaseGangHard()
    {
        Debug.Log("hard purchase");
        gangAmount += gangIncreaseAmount;
        gameData.gangAmount = gangAmount;
        gameData.changeHardMoneyValue(gangCostHard);
        presenter.saveGameData(gameData);
        updateView();
    }

    /// <summary>
    /// Passed to the modal windows as their close action; it only logs.
    /// </summary>
    void closePurchaseWindow()
    {
        Debug.Log("closed");
    }
    
    /// <summary>
    /// The type argument is not read; the method redraws the grenade slot and saves the count.
    /// </summary>
    public void grenadeAmountChanged(string type)
    {

        showGrenadeSlot();
        gameData.setGrenadesAmount();
        saveData();
    }

    #region for SlotsChange
    /// <summary>
    /// Reads the count from the main menu's presenter rather than the local gameData. Once the
    /// count reaches Defaults.MaxMedKitAmount, "(max)" is appended.
    /// </summary>
    public void showMedkitSlot()
    {
        int medkitAmount = MainMenuView.instance.presenter.getGameData().medKitAmount;
        container.medkitAmountTextComponent.text = medkitAmount >= Defaults.MaxMedKitAmount ? medkitAmount.ToString() + "(max)" : medkitAmount.ToString();
    }

    /// <summary>
    /// Example: gangAmountMax 6, gangAmount 4 and gangSelected 4 give a disabled plus, an enabled
    /// minus and the label "4/4".
    /// </summary>
    public void showGangSlot()
    {
        if (gangSelected < gangAmountMax && gangSelected < gangAmount)
        {
            gangPlus.interactable = true;
        }
        else
        {
            gangPlus.interactable = false;
        }

        if (gangSelected > 0)
        {
            gangMinus.interactable = true;
        }
        else
        {
            gangMinus.interactable = false;
        }

        if (gangAmount < gangAmountMaxOverall)
        {
            getMoreGang.interactable = true;
        }
        else
        {
            getMoreGang.interactable = false;
        }

        gameData.gangSelected = gangSelected;
        gangAmountLabel.text = gangSelected.ToString() + "/" + gangAmount.ToString();
        

    }

    /// <summary>
    /// The counter is not clamped here. It stays between 0 and the limits only because showGangSlot
    /// disables the plus and minus buttons at the edges. Any other type value just redraws and
    /// saves.
    /// </summary>
    public void gangAmountChanged(string type)
    {
        if (type == "plus")
        {
            gangSelected++;
        }

        if (type == "minus")
        {
            gangSelected--;
        }
        showGangSlot();
        gameData.gangSelected = gangSelected;
        saveData();
        //saving selected gang members and efficieny
    }
    #endregion

    #region Ads

    /// <summary>
    /// Shows an ad through Monetization with a callback that adds grenades the same way a soft
    /// purchase does; when that callback runs is up to Monetization.
    /// </summary>
    public void purchaseGrenades()
    {

        System.Action grenadeAction = () =>
        {
            changeGrenadesAmount();
            updateView();
        };

        Monetization.instance.ShowAd(131, grenadeAction);
    }

    /// <summary>
    /// Registers this object for both non-skippable video and interstitial callbacks, so the reward
    /// can arrive through onNonSkippableVideoFinished or onInterstitialClosed. adPurchaseType is
    /// set first so that adWatched grants gang members. The return value of show is ignored.
    /// </summary>
    public void purchaseGang()
    {
        adPurchaseType = AdPurchaseType.gang;
        AppodealAds.Unity.Api.Appodeal.setNonSkippableVideoCallbacks(this);
        AppodealAds.Unity.Api.Appodeal.setInterstitialCallbacks(this);
        if (AppodealAds.Unity.Api.Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO))
        {
        }
        //using Appodeal

    }

    /// <summary>
    /// Looks up the weapon selected in the named slot and skips it if full. With an unknown type,
    /// weapon stays null and the ammo check below throws.
    /// </summary>
    public void purchaseAmmoAds(string type)
    {
        adPurchaseType = AdPurchaseType.ammo;
        
        ammoAdType = type;
        WeaponObject weapon = null;

        if (ammoAdType == "secondary")
        {

            weapon = secondaryWeaponArray[secondaryWeaponSelected];

        }

        if (ammoAdType == "main")
        {

            weapon = mainWeaponArray[mainWeaponSelected];


        }

        if (ammoAdType == "special")
        {

            weapon = specialWeaponArray[specialWeaponSelected];

        }
        //Setup selected weapon

        if (weapon.ammo >= weapon.ammoMaxAmount)
        {
            return;
        }
        //Check weapon amount

        System.Action ammoAction = () =>
            {
                ApplicationMetrica.LoggedEvent("AD Получены патроны бесплатно");
                // The ad reward is twice the regular increment, so ammoIncreaseAmount 5 adds 10.
                // The lambda captures this local weapon, so the weapon selected when the ad was
                // requested gets the ammo even if the selection changes before the callback.
                weapon.ammo += weapon.ammoIncreaseAmount*2;
                saveAmmo();
                presenter.saveGameData(gameData);
                this.updateView();
            };
        //calculate and save ammo 

        Monetization.instance.ShowAd(Appodeal.NON_SKIPPABLE_VIDEO,ammoAction);
        

    }

    /// <summary>
    /// Grants the reward chosen by adPurchaseType. The ammo branch adds one ammoIncreaseAmount to
    /// the weapon currently selected in the slot named by ammoAdType. The gang and grenade branches
    /// add the Inspector amounts without any cap.
    /// </summary>
    private void adWatched()
    {
        if (adPurchaseType == AdPurchaseType.ammo)
        {
            WeaponObject weapon = new WeaponObject();

            if (ammoAdType == "secondary")
            {

                weapon = secondaryWeaponArray[secondaryWeaponSelected];

            }

            if (ammoAdType == "main")
            {

                weapon = mainWeaponArray[mainWeaponSelected];


            }

            if (ammoAdType == "special")
            {

                weapon = specialWeaponArray[specialWeaponSelected];

            }
            weapon.ammo += weapon.ammoIncreaseAmount;
            saveAmmo();
            presenter.saveGameData(gameData);
            this.updateView();
            
        }

        if (adPurchaseType == AdPurchaseType.gang)
        {
            gangAmount += gangBuyAmount;
            showGangSlot();
            gameData.gangAmount = gangAmount;
            saveData();
        }

        if(adPurchaseType== AdPurchaseType.grenades)
        {
            grenadeAmount += grenadesBuyAmount;
            showGrenadeSlot();
            gameData.grenadeAmount = grenadeAmount;
            saveData();
        }


    }

    #endregion
    
    /// <summary>
    /// Runs after a market purchase: the selected weapon in the named slot gets one
    /// ammoIncreaseAmount, its slot is redrawn, and ammo and game data are saved.
    /// </summary>
    public void purchaseWeapon(string type)
    {
        if (type == "secondary")
        {

            WeaponObject weapon = secondaryWeaponArray[secondaryWeaponSelected];
            weapon.ammo += weapon.ammoIncreaseAmount;
            showSecondaryWeaponSlot();
            
        }

        if (type == "main")
        {

            WeaponObject weapon = mainWeaponArray[mainWeaponSelected];
            weapon.ammo += weapon.ammoIncreaseAmount;
            showMainWeaponSlot();

        }

        if (type == "special")
        {

            WeaponObject weapon = specialWeaponArray[specialWeaponSelected];
            weapon.ammo += weapon.ammoIncreaseAmount;
            showSpecialWeaponSlot();

        }
        //initial selected weapon according to its type

        saveAmmo();
        saveData();
        //calculate and save ammo
    }
    //to update the gameData after the market purchase

    void saveAmmo()
    {
        // Copies every market weapon's ammo into gameData.weapons by name, so each name in weapons
        // must already be a key there.
        foreach (WeaponObject weapon in weapons)
        {
            string name = weapon.weaponName;
            gameData.weapons[name].ammo = weapon.ammo;
        }
    }

    void saveData()
    {
        presenter.saveGameData(gameData);
    }

    #region weaponsSlot
    /// <summary>
    /// A bought weapon gets the available colour, a visible ammo count and the get-more button,
    /// with the lock hidden; an unbought one shows the lock and hides the ammo. The sprite is set
    /// in both cases, and " max" is appended once ammo reaches ammoMaxAmount.
    /// </summary>
    void showSecondaryWeaponSlot()
    {

        var weapon = secondaryWeaponArray[secondaryWeaponSelected];

        if (weapon.bought)
        {
            secondaryWaeaponSlot.GetComponent<Image>().color = weaponAvailableColor;
            getMoreSecondaryWeaponAmmo.gameObject.SetActive(true);
            secondaryWeaponLock.SetActive(false);
            secondaryWeaponAmmoWindow.SetActive(true);

            secondaryWeaponAmmo.text = weapon.ammo.ToString();

            if (weapon.ammo >= weapon.ammoMaxAmount)
            {
                secondaryWeaponAmmo.text += " max";
            }

            secondaryWaeaponSlot.sprite = weapon.briefingTexture;
            
        }
        else
        {
            secondaryWaeaponSlot.GetComponent<Image>().color = weaponUnavailiableColor;
            getMoreSecondaryWeaponAmmo.gameObject.SetActive(false);
            secondaryWeaponLock.SetActive(true);
            secondaryWeaponAmmoWindow.SetActive(false);
            
            
            secondaryWaeaponSlot.sprite = weapon.briefingTexture;
        }

        

    }

    /// <summary>
    /// Same rules as showSecondaryWeaponSlot, applied to the main slot.
    /// </summary>
    void showMainWeaponSlot()
    {

        var weapon = mainWeaponArray[mainWeaponSelected];

        if (weapon.bought)
        {
            mainWaeaponSlot.GetComponent<Image>().color = weaponAvailableColor;
            getMoreMainWeaponAmmo.gameObject.SetActive(true);
            mainWeaponLock.SetActive(false);
            mainWeaponAmmoWindow.SetActive(true);
            

            mainWeaponAmmo.text = weapon.ammo.ToString();
            mainWaeaponSlot.sprite = weapon.briefingTexture;

            if (weapon.ammo >= weapon.ammoMaxAmount)
            {
                mainWeaponAmmo.text += " max";
            }
            
        }
        else
        {
            mainWaeaponSlot.GetComponent<Image>().color = weaponUnavailiableColor;
            getMoreMainWeaponAmmo.gameObject.SetActive(false);
            mainWeaponLock.SetActive(true);
            mainWeaponAmmoWindow.SetActive(false);
            
            mainWaeaponSlot.sprite = weapon.briefingTexture;
        }

        
    }

    /// <summary>
    /// Same rules as showSecondaryWeaponSlot, applied to the special slot.
    /// </summary>
    void showSpecialWeaponSlot()
    {

        var weapon = specialWeaponArray[specialWeaponSelected];

        if (weapon.bought)
        {
            specialWaeaponSlot.GetComponent<Image>().color = weaponAvailableColor;
            getMoreSpecialWeaponAmmo.gameObject.SetActive(true);
            specialWeaponLock.SetActive(false);
            specialWeaponAmmoWindow.SetActive(true);

            specialWeaponAmmo.text = weapon.ammo.ToString();

            specialWaeaponSlot.sprite = weapon.briefingTexture;

            if (weapon.ammo >= weapon.ammoMaxAmount)
            {
                specialWeaponAmmo.text += " max";
            }

        }
        else
        {
            specialWaeaponSlot.GetComponent<Image>().color = weaponUnavailiableColor;
            getMoreSpecialWeaponAmmo.gameObject.SetActive(false);

            specialWeaponLock.SetActive(true);
            specialWeaponAmmoWindow.SetActive(false);
            
            specialWaeaponSlot.sprite = weapon.briefingTexture;
        }
        
    }
    #endregion

    #region weaponsSwap
    /// <summary>
    /// Cycles with wrap-around: with four weapons, "next" from index 3 goes to 0 and "prev" from 0
    /// goes to 3. An empty array gives index -1, and the redraw then throws. Any other value just
    /// redraws and saves.
    /// </summary>
    public void secondaryWeaponSlotPressed(string value)
    {

        if (value == "next")
        {
            if (secondaryWeaponSelected < secondaryWeaponArray.Length-1)
            {
                secondaryWeaponSelected += 1;
            }
            else
            {
                secondaryWeaponSelected = 0;
            }
        }

        if (value == "prev")
        {
            if (secondaryWeaponSelected > 0)
            {
                secondaryWeaponSelected -= 1;
            }
            else
            {
                secondaryWeaponSelected = secondaryWeaponArray.Length-1;
            }
        }

        

        showSecondaryWeaponSlot();
        saveSelectedWeapons();
    }

    /// <summary>
    /// Same wrap-around rules as secondaryWeaponSlotPressed, applied to the main array.
    /// </summary>
    public void mainWeaponSlotPressed(string value)
    {

        if (value == "next")
        {
            if (mainWeaponSelected < mainWeaponArray.Length-1)
            {
                mainWeaponSelected += 1;
            }
            else
            {
                mainWeaponSelected = 0;
            }
        }

        if (value == "prev")
        {
            if (mainWeaponSelected > 0)
            {
                mainWeaponSelected -= 1;
            }
            else
            {
                mainWeaponSelected = mainWeaponArray.Length-1;
            }
        }

        

        showMainWeaponSlot();
        saveSelectedWeapons();
    }

    /// <summary>
    /// Same wrap-around rules as secondaryWeaponSlotPressed, applied to the special array.
    /// </summary>
    public void specialWeaponSlotPressed(string value)
    {

        if (value == "next")
        {
            if (specialWeaponSelected < specialWeaponArray.Length-1)
            {
                specialWeaponSelected += 1;
            }
            else
            {
                specialWeaponSelected = 0;
            }
        }

        if (value == "prev")
        {
            if (specialWeaponSelected > 0)
            {
                specialWeaponSelected -= 1;
            }
            else
            {
                specialWeaponSelected = specialWeaponArray.Length-1;
            }
        }

        showSpecialWeaponSlot();
        saveSelectedWeapons();

    }
    #endregion

    public void onInterstitialLoaded()
    {
    }

    public void onInterstitialFailedToLoad()
    {
    }

    public void onInterstitialShown()
    {
    }

    /// <summary>
    /// Reward path for the interstitial that is shown when a non-skippable video fails to load.
    /// </summary>
    public void onInterstitialClosed()
    {
        adWatched();
    }

    public void onInterstitialClicked()
    {
    }

    public void onNonSkippableVideoLoaded()
    {
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        // When a non-skippable video fails to load, this falls back to showing an interstitial.
        Appodeal.show(Appodeal.INTERSTITIAL);
    }

    public void onNonSkippableVideoShown()
    {
    }

    public void onNonSkippableVideoFinished()
    {
        // Reward path for a finished non-skippable video; both onNonSkippableVideoClosed overloads
        // are empty, so closing grants nothing.
        adWatched();
    }

    public void onNonSkippableVideoClosed()
    {
    }

    public void onInterstitialLoaded(bool isPrecache)
    {
        
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
        
    }

    #region Categories
    /// <summary>
    /// Keeps market order within each category and excludes default weapons, so a default weapon
    /// never appears in a slot.
    /// </summary>
    private void SetupWeaponsToCategories()
    {
        specialWeaponArray = weapons.Where(x => x.marketCategory == WeaponObject.weaponCategory.special && !x.isDefaultWeapon).ToArray();
        mainWeaponArray = weapons.Where(x => x.marketCategory == WeaponObject.weaponCategory.main && !x.isDefaultWeapon).ToArray();
        secondaryWeaponArray = weapons.Where(x => x.marketCategory == WeaponObject.weaponCategory.secondary && !x.isDefaultWeapon).ToArray();
    }
    #endregion

    #region tutorial
    /// <summary>
    /// Selects the first non-pistol secondary weapon that is bought and available. If there is none, the
    /// selection stays as it was.
    /// </summary>
    public void SetSecondaryAllowedNonGuninSlot()
    {
        // Apart from being bought and available, the only exclusion is the name "gun".
        for (int i = 0; i < this.secondaryWeaponArray.Length; i++)
        {
            WeaponObject weapon = this.secondaryWeaponArray[i];
            if (weapon.bought && weapon.isAvailable && weapon.weaponName != "gun")
            {
                this.secondaryWeaponSelected = i;
                this.showSecondaryWeaponSlot();
                this.saveSelectedWeapons();
                break;
            }
        }
    }
    #endregion

    #region serialization
    /// <summary>
    /// Called from saveSelectedWeapons, so every selection change persists the three indices.
    /// </summary>
    private void SaveSelectedWeaponIndex()
    {
        this.gameData.secondarySelectedWeapon = this.secondaryWeaponSelected;
        this.gameData.mainSelectedWeapon = this.mainWeaponSelected;
        this.gameData.specialSelectedWeapon = this.specialWeaponSelected;
        this.saveData();
    }
    #endregion
}
