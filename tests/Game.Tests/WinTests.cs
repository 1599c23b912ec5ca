/*
 * Plays levels to a win and checks the results panel, the saved rewards and what each exit button
 * leads to. Win starts level 1002 with its objectives and the tutorial flag set and then calls
 * Results. Results shoots until the game state is win, presses Continue once and waits until the
 * authority text begins with "+". The third test prepares level 1003 as an earlier partial win,
 * clears its waves and walks to a point before calling Results.
 */
using Service;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WinTests
{
    /// <summary>Level 1002 played on a save with 3 hard money until every foe is down and the results are filled in.</summary>
    static LevelCompleteModalPanel Win()
    {
        LevelGame.Start("level_1002", data => { Fight.Objectives(data, "level_1002"); data.secondLevelTutorComplete = true; });
        return Results();
    }

    static LevelCompleteModalPanel Results()
    {
        // Clearing a whole level is allowed up to 6000 frames.
        Fight.Shoot(() => MainInGameLogic.GetInstance().gameState == MainInGameLogic.GameState.win, frames: 6000);
        Fight.Until(() => Object.FindObjectOfType<LevelCompleteModalPanel>() != null);
        // The first Continue moves on to the rewards, which are ready once the authority text
        // starts with "+".
        GameHost.Execute("click InGameCanvas/LevelCompletePanel(Clone)/RootPanel/ContinueButton");
        Fight.Until(() => Object.FindObjectOfType<LevelCompleteModalPanel>() != null && Object.FindObjectOfType<LevelCompleteModalPanel>().authorityText.text.StartsWith("+"), 1000);
        return Object.FindObjectOfType<LevelCompleteModalPanel>();
    }

    [Fact]
    public void LastFoeDownShowsTheResultsAndDoubledCoinsGoToTheMap()
    {
        LevelCompleteModalPanel panel = Win();
        Assert.Equal("100%", panel.AchieveProgressText[0].text);
        Assert.Equal("6/6", panel.AchieveProgressText[1].text);
        // The bonus hard money is visible on the panel before any button is pressed.
        Assert.Equal("200", panel.AchieveAmount[1].text);
        Assert.Equal("900", panel.moneyTotal.text);
        Assert.Equal("+35", panel.authorityText.text);
        Assert.True(panel.bonusPanel.activeSelf);
        Assert.True(panel.doubleButton.interactable);
        // The last shot camera has handed back the player's camera with its view service.
        Assert.Equal("True", GameHost.Execute("get PlayerCamera CameraFoVService enabled"));
        GameData saved = new GameDataFileWork().LoadGameData();
        // The win is saved as soon as the results appear: level 1002 is completed and level 1003
        // is open.
        Assert.True(saved.levels["level_1002"].completed);
        Assert.True(saved.levels["level_1003"].enabledLevelToPass);

        GameHost.Execute("click InGameCanvas/LevelCompletePanel(Clone)/RootPanel/DoubleButton");
        GameHost.Frames(60);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        saved = new GameDataFileWork().LoadGameData();
        // Doubling the shown 900 stores 1800 soft money, the bonus turns 3 hard money into 4, and
        // the +35 authority becomes 35 XP.
        Assert.Equal(1800, saved.getSoftMoneyAmount());
        Assert.Equal(4, saved.getHardMoneyAmount());
        Assert.Equal(35, saved.xp.getCurrentXp());
    }

    [Fact]
    public void ReplayAfterEveryObjectiveKeepsTheBonusHardMoney()
    {
        LevelCompleteModalPanel panel = Win();
        GameHost.Execute("click InGameCanvas/LevelCompletePanel(Clone)/RootPanel/ReplayButton");
        // Replay asks for confirmation, and button1 accepts it.
        GameHost.Execute("click InGameCanvas/InGameGUIModalWindow/button1");
        // The old panel has to be gone and the new level's logic initialized before the scene is
        // checked.
        Fight.Until(() => Object.FindObjectOfType<LevelCompleteModalPanel>() == null && MainInGameLogic.GetInstance() != null && MainInGameLogic.GetInstance().Initialized);
        Assert.Equal("level_1002", SceneManager.GetActiveScene().name);
        // The bonus earned before the replay stays in the save, so the hard money is still 3 + 1 =
        // 4.
        Assert.Equal(4, new GameDataFileWork().LoadGameData().getHardMoneyAmount());
    }

    [Fact]
    public void FinishingTheObjectivesAnEarlierWinLeftOpenPaysTheBonusHardMoney()
    {
        // The earlier win of level 1003 made its headshots; this one, with body shots, its pistol kills.
        LevelGame.Start("level_1003", data =>
        {
            Fight.Objectives(data, "level_1003");
            data.levels["level_1003"].completed = true;
            data.levels["level_1003"].objectives[MainInGameLogic.WhatToDoAchievement.CompleteLevel] = true;
            data.levels["level_1003"].objectives[MainInGameLogic.WhatToDoAchievement.DoHeadshots] = true;
        });
        // Once the waves object is gone, the player walks to the given point before Results waits
        // for the win.
        Fight.Shoot(() => GameObject.Find("Waves") == null);
        Fight.WalkTo(new Vector3(-6f, 0f, -4f));
        LevelCompleteModalPanel panel = Results();
        // Completing the pistol kills objective still pays the bonus, because the earlier
        // objectives are already marked done.
        Assert.Equal("4/4", panel.AchieveProgressText[1].text);
        Assert.True(panel.bonusPanel.activeSelf);
        // Continue is pressed a second time to leave the results, and 60 frames let the save be
        // written before it is read.
        GameHost.Execute("click InGameCanvas/LevelCompletePanel(Clone)/RootPanel/ContinueButton");
        GameHost.Frames(60);
        Assert.Equal(4, new GameDataFileWork().LoadGameData().getHardMoneyAmount());
    }
}
