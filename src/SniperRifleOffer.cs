/*
 * Rate-the-game offer that grants the sniper rifle. Show opens the window only on every tenth call
 * and asks whether the player likes the game, and LikedIt switches to a rate prompt with a store
 * button. Pressing that button opens the store page and marks the grant as in progress. When the
 * application regains focus while the window is still active, the rifle is marked bought and
 * watched, given three clips of ammo, saved, and the window closes. While the window is open, game
 * time is paused and one service window is counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SniperRifleOffer : AbstractOfferPanelRoot   
{
    const string wName = "sniperrifle";

    /// <summary>
    /// Static, so all instances share one count for the life of the app. Only the calls where the
    /// count was 0, 10, 20 and so on open the window.
    /// </summary>
    private static int counter = 0;
    private bool active
    {
        get { return gameObject.activeSelf; }
    }
    
    [System.Serializable]
    public class Container : AbstractComponentContainer
    {
        public GameObject buttonLIke;
        public GameObject buttonToGP;
        public GameObject snipeRifle;
        public Text text;
    }

    private bool inProgress;
    private GameData gdata;
    public Container container;

public override void Show()
{
    if(counter++ % 10 != 0)
        return;
    gdata = MainMenuView.instance.presenter.getGameData();
    container.buttonLIke.SetActive(true);
    container.buttonToGP.SetActive(false);
    container.snipeRifle.SetActive(false);
    container.text.text = Localization.value("doyoulikethisgame");
    inProgress = false;
    base.Show();
    Time.timeScale = 0;
    ServiceCanvas.instance.activeWindows++;
}

/// <summary>
/// Makes repeated Hide calls restore the time scale and the window count only the first time.
/// </summary>
private bool hidingNow;

    public override void Hide()
    {
        if (!hidingNow)
        {
            Time.timeScale = 1;
            base.Hide();
            ServiceCanvas.instance.activeWindows--;
            hidingNow = true;
        }
    }

    public void LikedIt()
    {
        container.buttonLIke.SetActive(false);
        container.buttonToGP.SetActive(true);
        container.snipeRifle.SetActive(true);
        container.text.text = Localization.value("rateus");
    }

    
    
    public void ButtonPressed()
    {
        inProgress = true;
        Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
    }

    public override void HidePressed()
    {
        Hide();
    }

    void OnApplicationFocus(bool pauseStatus)
    {
        // Unity passes true here when the application gains focus, so the grant happens on return
        // from the store page while the window is active and a press is pending.
        if (pauseStatus && active && inProgress)
        {
            inProgress = false;
            ApplicationMetrica.LoggedEvent("sniper rifle for user feedback taken");
            Debug.Log("Sniper Rifle taken", true);
            
            gdata.weapons[wName].isBought = true;
            gdata.weapons[wName].wasWatched = true;
            // Ammo is three clips; for example, a clipVol of 5 gives 15.
            gdata.weapons[wName].ammo = MainProcessLogic.instance.weaponAbilitiesSet
                .GetAbilitiesByInGameName(wName).clipVol * 3;
            // Saved through GameDataFileWork using the data fetched at Show, not through the
            // presenter.
            var dataFileWork = new Service.GameDataFileWork();
            dataFileWork.SaveGameData(gdata);
            MainMenuView.instance.marketView.checkAllWeaponBoughtStatus();
            HidePressed();
        }
    }
}
