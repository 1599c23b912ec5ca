/*
 * Declares what the main menu view must do for its presenter: play sounds, open and hide screens,
 * toggle banner ads, and show energy, currency, experience and loot box state. It also flags new
 * weapons per category and reflects settings values back to the screen. Importing LootBoxTypes
 * lets collectLootBoxReward take RewardType unqualified.
 */
using UnityEngine;
using UnityEngine.UI;
using LootBoxTypes;

public interface IMainMenuView {
    void clickSound();
    void playSound(MainMenuView.SoundType type);
    void loadGame(string _levelIndex, bool isAdsEnabled);
    void loadFreeMode();
    void showSettings();
    void showMarket();
    void marketFromBriefingPressed(WeaponObject weapon);
    void showMore();
    void showLevelSelection();
    void showBriefing();
    void showFree();
    /// <summary>
    /// The four cost strings pair by position with the four integer receive amounts.
    /// </summary>
    void showCurrency(string cost1, string cost2, string cost3, string cost4,
        int recieve1, int recieve2, int recieve3, int recieve4);
    void hideFree();
    void hideLoading();
    void hideBackButton();
    void backToMenu();
    void hideScrollViews();
    void hideAllScreens();
    void hideBannerAds();
    void showBannerAds();
    void checkAdButton(bool value);
    void adRemovedWindow();
    void inAppConnectionFailed();
    /// <summary>
    /// Unlike the presenter's versions, both timer savers take a universal time string alongside
    /// the double.
    /// </summary>
    void saveEnergyTimerLastTimeChecked(double value, string universalTime);
    void saveWeaponDemoTimerLastTimeChecked(double value, string universalTime);
    void secondaryCategoryNewWeaponEnable();
    void mainCategoryNewWeaponEnable();
    void specialCategoryNewWeaponEnable();
    void secondaryCategoryNewWeaponDisable();
    void mainCategoryNewWeaponDisable();
    void specialCategoryNewWeaponDisable();
    void resetWeaponsNewLabel(WeaponObject[] weapons);
    void weaponBecameAvailable(WeaponObject weaponObject);
    void weaponViewed(WeaponObject weaponObject);
    void setMarketButtonNewWeaponEnabled();
    void setMarketButtonNewWeaponDisabled();
    void addEnergy(int value);
    void showEnergyError();
    /// <summary>
    /// Overload that also takes a UnityAction.
    /// </summary>
    void showEnergyError(UnityEngine.Events.UnityAction _action);
    void updateEnergyBar(int value, int valueMax);
    void updateWeaponDemoTimer(int value, int valueMax);
    void updateCurrency();
    void levelSelected(int index);
    /// <summary>
    /// Experience arrives as a float value plus integer level, current and required amounts.
    /// </summary>
    void updateXp(float xpValue, int levelValue, int xpCur, int xpReq);
    void toggleMarketButton(bool value);
    void showLootBox();
    void hideLootBox();
    void addLootBox();
    void removeLootBox();
    void collectLootBoxReward(RewardType type);
    void languageChanged(string value);
    void showLanguageChanged(string value);
    void volumeChanged(float value);
    void showVolumeValue(float value);
    void showQualityLevel(int value);
    void showShadowsCheckbox(bool value);
    void showDifficultyLevel(int value);
    void showSensitivityLevel(float value);
    void showSoundStateCheckBox(int value);
    void showMusicStateCheckbox(int value);
    void showResolutionLevel(int value);
    void updateAutoAimToggle(bool value);
    void toggleBloomEffect(bool value);
    void toggleContrastEffect(bool value);
    /// <summary>
    /// Gives code that holds the view access to its IMainMenuPresenter.
    /// </summary>
    IMainMenuPresenter getMainMenuPresenter();
    void CheckLevelUp();
}
