using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel MainInGameLogic puts on the canvas when the player dies: replay the level, or revive
/// and play on. The revive button is there only when MainInGameLogic allows it.
/// </summary>
public class DeadPanel : MonoBehaviour
{
    public Button reviveButton;

    public void Initialize(bool _canRevive)
    {
        reviveButton.gameObject.SetActive(_canRevive);
    }

    /// <summary>
    /// The player stands up with full health, counted as one more revive, and the level runs on.
    /// </summary>
    public void ReviveButton()
    {
        MainInGameLogic logic = MainInGameLogic.GetInstance();
        logic.reviveUsedCount++;
        MainProcessLogic.GetPlayer().GetComponent<PlayerCharacterController>().Revive();
        logic.gameState = MainInGameLogic.GameState.running;
        new Service.InGameControls().TurnGameControlls(true);
        Destroy(gameObject);
    }

    public void ReplayButton()
    {
        MainInGameLogic.GetInstance().GetIngameMenuElementsLogic().OnReplayPressed();
    }
}
