/*
 * Main screen panel whose Show and Hide skip the base calls and only swap the top panel and the
 * bottom button bar. Showing hides the top panel and brings the bar to the front; hiding reverses
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreenPanelRoot : AbstractMainMenuPanelRoot
{
    public override void Show()
    {
        MainMenuView.instance.ShowTopPanel(false);
        MainMenuView.instance.container.downButtonsMainMenuPanel.transform.SetAsLastSibling();
        MainMenuView.instance.container.downButtonsMainMenuPanel.SetActive(true);
    }

    public override void Hide()
    {
        MainMenuView.instance.ShowTopPanel(true);
        MainMenuView.instance.container.downButtonsMainMenuPanel.SetActive(false);
    }
}
