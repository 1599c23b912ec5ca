/*
 * Presenter contract for the in-game menu, bound to an IGameMenuView through Initialize.
 */
using UnityEngine;

public interface IGameMenuPresenter
{
    void Initialize(IGameMenuView view);

    void mainMenuPressed();
    void gameMenuPressed(GameObject screen);
    void settingsPressed(GameObject screen);
    void backPressed();
}
