/*
 * Difficulty picker for the last selected mission. Each time the panel is enabled it shows one
 * element per difficulty unlocked so far. A pressed element stores its difficulty in the game
 * data, then reuses the briefing screen's PlayPressed, so the energy check and the ad offer still
 * apply.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DifficultySelectionPanel : AbstractMainMenuPanelRoot
{
    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public GameObject[] elements;   
    }

    
    public Container container;
    /// <summary>
    /// Re-fetched from the presenter on every access rather than cached.
    /// </summary>
    GameData gameData
    {
        get { return MainMenuView.instance.presenter.getGameData(); }
    }
    
    private void OnEnable()
    {
       SetupView();
    }
    
    public void CloseButton()
    {
        this.gameObject.SetActive(false);
    }
    
    public void StartPressed(int _index)
    {
        MainMenuView.instance.presenter.getGameData().setDifficultyLevel(_index);
        MainMenuView.instance.container.briefingScreen.GetComponent<BriefingScreenPanelRoot>().PlayPressed();
    }
    
    private void SetupView()
    {
        string _levelName = Service.SceneLoader.GenerateLevelName(gameData.lastCampaignSelected,
            gameData.lastMissionSelected);

        GameData.Level _level = MainMenuView.instance.presenter.getGameData().levels[_levelName];
        int levelPassed = _level.difficultyLevelPassed;

        for(int i = 0; i < container.elements.Length; i++)
        {
            // Passing difficulty n unlocks element n+1; for example, difficultyLevelPassed 1 shows
            // elements 0 and 1.
            if(i <= levelPassed)
            {
                container.elements[i].SetActive(true);
            }
            else
            {
                container.elements[i].SetActive(false);
            }

            // Campaign 1 mission 1 shows only the first element, whatever has been passed.
            if (i > 0 && _levelName == Service.SceneLoader.GenerateLevelName(1, 1))
            {
                container.elements[i].SetActive(false);
            }
        }
    }
}
