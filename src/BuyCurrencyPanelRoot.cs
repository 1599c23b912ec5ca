/*
 * Currency purchase panel that only adds top-panel toggling to the base behavior: the top panel is
 * shown while this panel is open and hidden when it closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCurrencyPanelRoot : AbstractMainMenuPanelRoot
{
    public override void Show()
    {
        base.Show();
        MainMenuView.instance.ShowTopPanel(true);
    }

    public override void Hide()
    {
        base.Hide();
        MainMenuView.instance.ShowTopPanel(false);
    }
}
