/*
 * Settings panel whose Show hides the top panel. Its Hide first raises the wait panel in front,
 * then after 0.05 seconds on a MainProcessLogic coroutine refreshes the presenter's view before
 * the base hide runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreenPanelRoot : AbstractMainMenuPanelRoot
{
    public override void Show()
    {
        base.Show();
        MainMenuView.instance.ShowTopPanel(false);
    }

    public override void Hide()
    {
        MainMenuView.instance.container.waitPanel.SetActive(true);
        MainMenuView.instance.container.waitPanel.transform.SetAsLastSibling();
        MainProcessLogic.instance.StartCoroutine(Extensions.WaitTime(MainProcessLogic.instance,0.05f, delegate
        {
            MainMenuView.instance.presenter.updateView();
            // The base hide runs inside the delayed delegate, so the panel stays visible until the
            // view refresh has happened.
            base.Hide();
        }));
        
        
    }
}
