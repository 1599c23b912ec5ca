using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Presenter of the in-game menu, added by GameMenuView. Opening the menu pauses the game; the
/// screens opened since are kept as a stack, and back closes the last one, resuming the game when
/// none is left.
/// </summary>
public class GameMenuPresenter : MonoBehaviour, IGameMenuPresenter
{
    private IGameMenuView view;
    private List<GameObject> openScreens = new List<GameObject>();

    public void Initialize(IGameMenuView view)
    {
        this.view = view;
    }

    public void gameMenuPressed(GameObject screen)
    {
        openScreens.Clear();
        openScreens.Add(screen);
        Time.timeScale = 0;
        view.showMenu();
    }

    public void settingsPressed(GameObject screen)
    {
        openScreens.Add(screen);
        view.showSettings();
    }

    public void backPressed()
    {
        if (openScreens.Count > 0)
        {
            openScreens.RemoveAt(openScreens.Count - 1);
        }

        if (openScreens.Count > 0)
        {
            view.showMenu();
        }
        else
        {
            Time.timeScale = 1;
            view.showGame();
        }
    }

    /// <summary>
    /// Leaves the level for the main menu's map as the in-game menu does: asked first, then the
    /// level's money and ammo are saved and time runs again.
    /// </summary>
    public void mainMenuPressed()
    {
        MainInGameLogic.GetInstance().GetIngameMenuElementsLogic().OnToMapMenuButton();
    }
}
