/*
 * Market panel variant that lists the weapons before the base show runs, and whose empty
 * CloseEvent skips both the base close and the level-up check.
 */
using UnityEngine;
using MainMenu;
using UnityEngine.UI;

public class WeaponsPanelRoot : MarketScreenPanelRoot
{
    public override void Show()
    {
        MainMenuView.instance.marketView.showWeapons();
        base.Show();
    }

    public override void CloseEvent()
    {
    }
}
