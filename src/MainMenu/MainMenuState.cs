/*
 * Screens the main menu can be in; IMainMenuPresenter.returnMenuState reports the current one.
 */
namespace MainMenu
{
    public enum MainMenuState
    {
        MainScreen,
        MarketWeapons,
        MarketCharacter,
        MarketWeaponWheel,
        WeaponDetails,
        Settings,
        Loading,
        FreeMode,
        CampaignSelection,
        CampaignSelectionSaved,
        Briefing,
        More
    }
}
