using UnityEngine;

/// <summary>
/// On the MainProcessLogic object. After a level the player returns to the main menu's level map:
/// MainProcessLogic requests it, and the main menu sets activateFlag once it is ready (no level-up
/// panel in the way); the next frame opens the map of the last selected campaign.
/// </summary>
public class OpenMainMenuMap : MonoBehaviour
{
    public bool activateFlag;
    public bool mapRequested;

    void Update()
    {
        if (!activateFlag)
            return;

        activateFlag = false;
        if (mapRequested)
        {
            mapRequested = false;
            IMainMenuPresenter presenter = MainMenuView.instance.presenter;
            presenter.ShowLevelSelectionPanel(presenter.getGameData().lastCampaignSelected);
        }
    }
}
