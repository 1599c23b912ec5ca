/*
 * Rewarded-ad offer for the pistol. Showing it pauses game time and counts one open service
 * window, and hiding restores both, so Show and Hide must be paired. Finishing the non-skippable
 * ad sets customization 1 on the "gun" weapon, saves the game data and hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class GoldGunOffer : AbstractOfferPanelRoot
{
    public override void Show()
    {
        base.Show();
        Time.timeScale = 0;
        ApplicationMetrica.LoggedEvent("Gold pistol offer shown");
        ServiceCanvas.instance.activeWindows++;
    }

    public override void HidePressed()
    {
        Hide();
    }

    public override void Hide()
    {
        Time.timeScale = 1;
        base.Hide();
        ServiceCanvas.instance.activeWindows--;
    }

    public void ButtonPressed()
    {
        Monetization.instance.ShowAd(Appodeal.NON_SKIPPABLE_VIDEO, delegate { OnAdFinish(); });
    }

    void OnAdFinish()
    {
        ApplicationMetrica.LoggedEvent("Gold pistol taken");
        
        GameData data = MainMenuView.instance.presenter.getGameData();
        data.weapons["gun"].customization = 1;
        MainMenuView.instance.presenter.saveGameData(data);
        Hide();
    }
}
