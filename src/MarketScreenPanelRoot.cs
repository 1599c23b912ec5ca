/*
 * Market panel. Showing it turns on the top panel, has the market view check weapon availability
 * against the player's current XP level, and turns the market button off; hiding reverses the two
 * toggles. Closing it through CloseEvent also asks the main menu view to check for a level-up.
 */
using UnityEngine;
using UnityEngine.UI;


public class MarketScreenPanelRoot : AbstractMainMenuPanelRoot
{
    #region Abstract voids
    public override void Show()
    {
        base.Show();

        GameData data = MainMenuView.instance.presenter.getGameData();
        MarketView marketView = MainMenuView.instance.marketView;

        MainMenuView.instance.ShowTopPanel(true);
        marketView.checkWeaponsAvailabilityByLevel(data.xp.getCurrentLevel());

        MainMenuView.instance.toggleMarketButton(false);
    }

    public override void Hide()
    {
        base.Hide();

        MainMenuView.instance.ShowTopPanel(false);
        MainMenuView.instance.toggleMarketButton(true);
    }
    #endregion

    #region Button events
    public override void CloseEvent()
    {
        base.CloseEvent();
        MainMenuView.instance.CheckLevelUp();
    }
    #endregion
}
