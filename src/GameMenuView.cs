/*
 * Drives the in-game menu screens: button handlers forward each press to a presenter, and the show
 * and hide methods switch screens and buttons through UIAnimations and SetActive. Awake creates a
 * GameMenuPresenter on the same object and passes this view to Initialize. backButtonPressed and
 * backToGame both call backPressed, so the two buttons act the same way. showMenu and showSettings
 * fade the back button in, and showGame fades it out along with the settings and main-menu
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuView : MonoBehaviour, IGameMenuView
{
    public IGameMenuPresenter presenter;
    public Image background;
    public Button backButton, pauseButton, mainMenuButton, settingsButton;
    public GameObject loading;
    public GameObject settingsScreen;
    public GameObject gameMenuScreen;
    public GameObject gameScreen;
    public float screenLoadTime = 1f;

	private void Awake ()
	{
	    // The presenter is created and handed this view first, so the handlers below have a
	    // target. The back button starts faded out and inactive until showMenu or showSettings
	    // fades it in.
	    presenter = this.gameObject.AddComponent<GameMenuPresenter>();
        presenter.Initialize(this);
	    UIAnimations.objectFadeOut(backButton.gameObject);
	    backButton.gameObject.SetActive(false);
	}

    public void toMainMenuPressed()
    {
        presenter.mainMenuPressed();
    }

    public void backButtonPressed()
    {
        presenter.backPressed();
    }

    public void settingsButtonPressed()
    {
        presenter.settingsPressed(settingsScreen);
    }

    public void backToGame()
    {
        presenter.backPressed();
    }

    public void menuButtonPressed()
    {
        presenter.gameMenuPressed(gameMenuScreen);
    }

    public void showMenu()
    {
        UIAnimations.objectFadeIn(backButton.gameObject);
        // Both screens are unloaded before the menu screen loads, so the menu appears the same way
        // whichever screen was open before.
        UIAnimations.unloadScreen(gameMenuScreen);
        UIAnimations.unloadScreen(settingsScreen);
        UIAnimations.loadScreen(gameMenuScreen);
        UIAnimations.objectFadeIn(settingsButton.gameObject);
        UIAnimations.objectFadeIn(mainMenuButton.gameObject);
    }

    public void showSettings()
    {
        UIAnimations.objectFadeIn(backButton.gameObject);
        UIAnimations.unloadScreen(gameMenuScreen);
        UIAnimations.loadScreen(settingsScreen);
        Debug.Log("Showing Settings");
        UIAnimations.objectFadeOut(settingsButton.gameObject);
        UIAnimations.objectFadeOut(mainMenuButton.gameObject);
    }

    public void hideLoading()
    {
        loading.SetActive(false);
    }

    public void showLoading()
    {
        loading.SetActive(true);
    }

    public void showGame()
    {
        UIAnimations.objectFadeIn(pauseButton.gameObject);
        UIAnimations.objectFadeOut(backButton.gameObject);
        UIAnimations.unloadScreen(gameMenuScreen.gameObject);
        UIAnimations.loadScreen(gameScreen.gameObject);
        UIAnimations.objectFadeOut(settingsButton.gameObject);
        UIAnimations.objectFadeOut(mainMenuButton.gameObject);
    }
}
