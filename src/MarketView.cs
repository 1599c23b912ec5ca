using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The market's own logic: it keeps the shop entries (WeaponObject) in step with the game data,
/// shows the weapons of the chosen category, sells a weapon for soft or hard money at the entry's
/// price and puts it into its briefing slot. Every change is saved through the presenter.
/// </summary>
public class MarketView : MonoBehaviour
{
    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public GameObject detailsScreen;
    }

    public Container container;

    public WeaponObject[] weaponObjects;
    public WeaponUnlockables weaponUnlockables;

    public Text softMoneyLabel;
    public Text hardMoneyLabel;
    public Sprite softMoneySprite;
    public Sprite hardMoneySprite;

    /// <summary>
    /// The category the weapon wheel shows: "secondary", "main" or "special", as the category
    /// buttons pass it to MainMenuView.weaponWheelScreenPressed.
    /// </summary>
    public string weaponWheelType;

    private IMainMenuView view;
    private IMainMenuPresenter presenter;
    private WeaponObject selectedWeapon;

    /// <summary>
    /// Reads the entries' state from the presenter's game data. The new-weapon labels start hidden;
    /// the availability check raises them again for weapons not watched yet.
    /// </summary>
    public void initialize(IMainMenuView view, IMainMenuPresenter presenter)
    {
        this.view = view;
        this.presenter = presenter;
        selectedWeapon = null;

        foreach (WeaponObject weapon in weaponObjects)
        {
            weapon.newWeaponLabel.SetActive(false);
        }

        checkAllWeaponBoughtStatus();
        checkAllWeaponsTrialStatus();
        checkAllWeaponsWatchedStatus();
    }

    private GameData.Weapon weaponData(WeaponObject weapon)
    {
        return presenter.getGameData().weapons[weapon.weaponName];
    }

    #region Status
    public void getMoneyValues()
    {
        GameData gameData = presenter.getGameData();
        softMoneyLabel.text = gameData.getSoftMoneyAmount().ToString();
        hardMoneyLabel.text = gameData.getHardMoneyAmount().ToString();
    }

    public void checkAllWeaponBoughtStatus()
    {
        foreach (WeaponObject weapon in weaponObjects)
        {
            weapon.bought = weaponData(weapon).isBought;
        }
        checkBuyButtons();
    }

    public void checkAllWeaponsTrialStatus()
    {
        foreach (WeaponObject weapon in weaponObjects)
        {
            weapon.isTrial = weaponData(weapon).isTrial;
            weapon.wasTested = weaponData(weapon).wasTested;
        }
    }

    public void checkAllWeaponsWatchedStatus()
    {
        foreach (WeaponObject weapon in weaponObjects)
        {
            weapon.setWasWatched(weaponData(weapon).wasWatched);
        }
    }

    /// <summary>
    /// A weapon is available when its unlock level is at or below the player's level. Each
    /// available entry reports itself to the view, which raises the new-weapon labels.
    /// </summary>
    public void checkWeaponsAvailabilityByLevel(int level)
    {
        setWeaponAvailabilityByLevel(level, true);
    }

    /// <summary>
    /// Same availability as checkWeaponsAvailabilityByLevel, but without reporting the available
    /// weapons as new.
    /// </summary>
    public void resetWeaponAvailabilityByLevel(int level)
    {
        setWeaponAvailabilityByLevel(level, false);
    }

    private void setWeaponAvailabilityByLevel(int level, bool reportNew)
    {
        WeaponObject[] unlocked = weaponUnlockables.getCurrentUnlockedWeapons(weaponObjects, level);
        foreach (WeaponObject weapon in weaponObjects)
        {
            weapon.isAvailable = unlocked.Contains(weapon);
            if (!weapon.isAvailable)
            {
                weapon.setWeaponUnavailableView();
            }
            else if (reportNew)
            {
                weapon.setWeaponAvailableView();
            }
            else
            {
                weapon.unavailableSprite.SetActive(false);
            }
        }
        checkBuyButtons();
    }

    /// <summary>
    /// Each entry shows its price in the currency its buy type names ("hard" or soft otherwise);
    /// only an available weapon that is not bought yet can be bought.
    /// </summary>
    public void checkBuyButtons()
    {
        foreach (WeaponObject weapon in weaponObjects)
        {
            bool hard = isHardBuy(weapon);
            weapon.buyCost.text = (hard ? weapon.weaponCostHard : weapon.weaponCostSoft).ToString();
            weapon.buyType.sprite = hard ? hardMoneySprite : softMoneySprite;
            weapon.buyButton.interactable = weapon.isAvailable && !weapon.bought;
        }
    }

    private bool isHardBuy(WeaponObject weapon)
    {
        return weapon.weaponBuyTypeString == "hard";
    }
    #endregion

    #region Screens
    /// <summary>
    /// Shows the entries of the weaponWheelType category; weapons hidden from the market show only
    /// once they are bought.
    /// </summary>
    public void showWeapons()
    {
        GameData gameData = presenter.getGameData();
        foreach (WeaponObject weapon in weaponObjects)
        {
            bool show = weapon.marketCategory.ToString() == weaponWheelType
                && (weapon.abilities.showInMarketScreen || weapon.bought);
            weapon.gameObject.SetActive(show);
            if (show)
            {
                weapon.fillWeaponInfo(gameData);
            }
        }
        checkBuyButtons();
    }

    /// <summary>
    /// Selecting an entry counts as viewing it: its new-weapon label goes and the watched flag is
    /// saved.
    /// </summary>
    public void weaponSelected(WeaponObject weapon)
    {
        if (selectedWeapon != null)
        {
            selectedWeapon.weaponUnselected();
        }
        selectedWeapon = weapon;
        weapon.weaponSelected();

        view.weaponViewed(weapon);
        GameData gameData = presenter.getGameData();
        gameData.weapons[weapon.weaponName].wasWatched = true;
        presenter.saveGameData(gameData);
    }

    public void showDetailsScreen()
    {
        presenter.ShowDetailsScreen(selectedWeapon);
    }

    public void showDetailsFromBriefing(WeaponObject weapon)
    {
        weaponSelected(weapon);
        showDetailsScreen();
    }
    #endregion

    #region Purchase
    /// <summary>
    /// The entry's buy button: buys the selected weapon at its shown price, in the currency its buy
    /// type names.
    /// </summary>
    public void buyButtonSoftClicked()
    {
        buyWeapon(selectedWeapon, isHardBuy(selectedWeapon));
    }

    /// <summary>
    /// Buys the selected weapon for hard money at its hard price.
    /// </summary>
    public void buyButtonHardClicked()
    {
        buyWeapon(selectedWeapon, true);
    }

    /// <summary>
    /// Refused when the weapon is not available yet, is already bought, or the money does not cover
    /// the price. A bought weapon gets one clip and is put into its briefing slot.
    /// </summary>
    private void buyWeapon(WeaponObject weapon, bool hard)
    {
        GameData gameData = presenter.getGameData();
        int cost = hard ? weapon.weaponCostHard : weapon.weaponCostSoft;
        int money = hard ? gameData.getHardMoneyAmount() : gameData.getSoftMoneyAmount();

        if (!weapon.isAvailable || weapon.bought || money < cost)
        {
            Debug.Log("Weapon " + weapon.weaponName + " is not bought: available " + weapon.isAvailable + ", bought " + weapon.bought + ", price " + cost + ", money " + money);
            return;
        }

        // changeXMoneyValue takes the amount off the balance.
        if (hard)
        {
            gameData.changeHardMoneyValue(cost);
        }
        else
        {
            gameData.changeSoftMoneyValue(cost);
        }

        weapon.bought = true;
        gameData.weapons[weapon.weaponName].isBought = true;
        gameData.weapons[weapon.weaponName].wasWatched = true;
        weapon.newWeaponLableDisable();
        weapon.ammo += weapon.ammoIncreaseAmount;
        putWeaponIntoSlot(weapon);
        presenter.saveGameData(gameData);

        view.playSound(buySound(weapon));
        view.updateCurrency();
        checkBuyButtons();
        weapon.fillWeaponInfo(gameData);
        refreshDetailsScreen();
    }

    /// <summary>
    /// The details panel's ammo button: one clip for soft money, for an owned weapon below its
    /// ammo maximum (the same price and amount as the briefing's ammo purchase).
    /// </summary>
    public void buyAmmoButtonClicked()
    {
        WeaponObject weapon = selectedWeapon;
        GameData gameData = presenter.getGameData();
        if (!weapon.canToBuyAmmo || gameData.getSoftMoneyAmount() < weapon.ammoCostAmount)
        {
            Debug.Log("Ammo for " + weapon.weaponName + " is not bought");
            return;
        }

        gameData.changeSoftMoneyValue(weapon.ammoCostAmount);
        weapon.ammo += weapon.ammoIncreaseAmount;
        presenter.saveGameData(gameData);

        view.playSound(MainMenuView.SoundType.BuyAmmo);
        view.updateCurrency();
        weapon.fillWeaponInfo(gameData);
        refreshDetailsScreen();
    }

    private MainMenuView.SoundType buySound(WeaponObject weapon)
    {
        switch (weapon.marketCategory)
        {
            case WeaponObject.weaponCategory.secondary:
                return MainMenuView.SoundType.GunBuySecondary;
            case WeaponObject.weaponCategory.main:
                return MainMenuView.SoundType.GunBuyMain;
            default:
                return MainMenuView.SoundType.GunBuySpecial;
        }
    }

    private void refreshDetailsScreen()
    {
        if (container.detailsScreen.activeSelf)
        {
            container.detailsScreen.GetComponent<WeaponDetailsPanelRoot>().InitVisualization(selectedWeapon);
        }
    }

    /// <summary>
    /// Selects the weapon in its briefing slot. The slot arrays hold the category's weapons without
    /// the default ones, in market order. The briefing keeps its selected index private and saves it
    /// into the game data on each slot press, so the slot is stepped until the saved index points
    /// at the weapon. Before the briefing has built its slots, only the saved index is set; its
    /// Start reads it.
    /// </summary>
    private void putWeaponIntoSlot(WeaponObject weapon)
    {
        WeaponObject[] slotWeapons = weaponObjects.Where(x => x.marketCategory == weapon.marketCategory && !x.isDefaultWeapon).ToArray();
        int index = Array.IndexOf(slotWeapons, weapon);
        if (index < 0)
        {
            return;
        }

        BriefingManager briefing = MainMenuView.instance.briefingView;
        GameData gameData = presenter.getGameData();
        switch (weapon.marketCategory)
        {
            case WeaponObject.weaponCategory.secondary:
                if (!briefing.secondaryWeaponArray.Contains(weapon))
                    gameData.secondarySelectedWeapon = index;
                for (int i = 0; i < slotWeapons.Length && gameData.secondarySelectedWeapon != index; i++)
                    briefing.secondaryWeaponSlotPressed("next");
                break;
            case WeaponObject.weaponCategory.main:
                if (!briefing.mainWeaponArray.Contains(weapon))
                    gameData.mainSelectedWeapon = index;
                for (int i = 0; i < slotWeapons.Length && gameData.mainSelectedWeapon != index; i++)
                    briefing.mainWeaponSlotPressed("next");
                break;
            case WeaponObject.weaponCategory.special:
                if (!briefing.specialWeaponArray.Contains(weapon))
                    gameData.specialSelectedWeapon = index;
                for (int i = 0; i < slotWeapons.Length && gameData.specialSelectedWeapon != index; i++)
                    briefing.specialWeaponSlotPressed("next");
                break;
        }
    }
    #endregion
}
