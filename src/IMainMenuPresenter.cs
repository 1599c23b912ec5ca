/*
 * Declares the presenter side of the main menu, which is given its view and helper components in
 * Initialize. Members ending in Pressed or Changed take user input, while others manage currency,
 * energy, experience, loot boxes, weapons, ads, levels and settings. getGameData, saveGameData and
 * returnMenuState expose the current data and MainMenu.MainMenuState, and several Debug members
 * alter money or game data directly.
 */
using System;
using UnityEngine;
using static InAppManager;

public interface IMainMenuPresenter
{
    /// <summary>
    /// Receives the main view together with the market, briefing, tutorial, in-app manager, loot
    /// box controller and level selection objects the presenter works with.
    /// </summary>
    void Initialize(IMainMenuView view, MarketView marketView, BriefingManager briefingView,
        MenuTutorialView tutorialView, InAppManager manager, 
        LootBoxController lootBoxController, LevelSelectionView levelSelectionView) ;

    void buttonClicked();
    void marketPressed();
    void marketWeaponsPressed();
    void characterPressed();
    void showWeaponWheePressed();
    void marketFromBriefingPressed(WeaponObject weapon);
    void settingsPressed(GameObject screen);
    void playPressed(GameObject campaignSelectionScreen);
    void freeScreenPressed();
    void morePressed(GameObject screen);
    void weaponDetailsScreenPressed(GameObject screen);
    void briefingPressed(GameObject screen);
    void currencyScreenPressed(string type);
    void currencyBuyPressed(int amount);
    void ShowCurrencyScreen();
    /// <summary>
    /// Takes an Action delegate rather than a screen object, unlike the other navigation members.
    /// </summary>
    void SetBackAction(Action _action);
    void backPressed();
    /// <summary>
    /// Campaign and mission come as two separate integers, as in LevelSelected.
    /// </summary>
    void StartLevel(int campaignNum, int missionNum);
    void hideBannerAds();
    void showBannerAds();
    void returnToMainMenu();
    void ShowLevelSelectionPanel(int CampaignIndex);
    void LevelSelected(int _campaignIndex, int levelIndex);
    /// <summary>
    /// Looks up an InAppManager.Products entry by currency type string and button index; Products
    /// resolves unqualified through the static import of InAppManager.
    /// </summary>
    Products GetInapProductByButtonIndex(string type, int index);
    MainMenu.MainMenuState returnMenuState();
    void DecrementEnergy();
    void addEnergy(int value);
    /// <summary>
    /// Both timers take a double, but only the energy timer has a matching getter here.
    /// </summary>
    void saveEnergyTimerLastTimeChecked(double time);
    void saveWeaponDemoTimerLastTimeChecked(double time);
    double getEnergyTimerLastTimeChecked();
    void showLootBox();
    void hideLootBox();
    void showEnergyPanel();
    /// <summary>
    /// The three Debug members change money or game data without going through the reward paths.
    /// </summary>
    void addSoftMoneyDebug();
    void addHardMoneyDebug();
    void resetGameDataDebug();

    void inAppConnectionError();
    void AddHardMoney(int value);
    void AddSoftMoney(int value);
    void rewardSoft();
    void rewardHard();
    void rewardEnergy();
    void RewardEnergyButtonPressed();
    void buyCurrency(string type);
    void weaponBecameAvailable(WeaponObject weaponObject);
    void weaponViewed(WeaponObject weaponObject);
    void ShowDetailsScreen(WeaponObject _weaponObject);
    void addXp(int value);
    void energyBuyPressed();
    void resetXp();
    void addLootBox();
    void removeLootBox();
    void collectLootBoxReward(LootBoxTypes.RewardType type);
    void restoreDefaultSettings();
    void adRemove();
    void adRemoved();
    void languageChanged(string value);
    void levelSelected(int index);
    void volumeChanged(float value);
    void qualityChanged(int value);
    void resolutionChanged(int value);
    void shadowsChanged();
    void difficultyChanged(int value);
    void sensitivityChanged(float value);
    void soundStateChanged(int value);
    void musicStateChanged(int value);
    void autoAimPressed(bool value);
    GameData getGameData();
    void saveGameData(GameData data);
    void updateView();
    /// <summary>
    /// Callers that omit _hidePrevWindow pass true.
    /// </summary>
    void OpenPanel(GameObject _panelObject, bool _hidePrevWindow = true);
}
