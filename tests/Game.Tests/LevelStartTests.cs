/*
 * LevelGame starts a level by handing its name to the loading scene. It then edits the save in the
 * short gap before the level runs and waits until MainInGameLogic reports it is initialized.
 * LevelStartTests instead goes through the briefing and play buttons. It checks what the level
 * starts with, and that skipping the comics starts the tutorial at normal speed.
 */
using System;
using Service;
using UnityEngine;
using Xunit;

/// <summary>Starts a level through the loading scene, as MainProcessLogic does, on a fresh save changed by edit once
/// the menu is gone (the gun in the slot, as the briefing puts it).</summary>
public static class LevelGame
{
    public static void Start(string level = "level_1001", Action<GameData> edit = null)
    {
        NewGame.Start();
        MainProcessLogic.instance.postBox.sceneToLoad = level;
        UnityEngine.SceneManagement.SceneManager.LoadScene("loadingscene");
        // Two frames let the loading scene take over before the save is read, edited and written
        // back, so the level starts on the edited save.
        GameHost.Frames(2);
        GameData data = new GameDataFileWork().LoadGameData();
        data.selectedWeapons.Add("gun");
        if (edit != null)
            edit(data);
        new GameDataFileWork().SaveGameData(data);
        WaitForLevel();
    }

    public static void WaitForLevel()
    {
        // Waits at most 400 frames for initialization, then 20 more so the level's first frames
        // have run. Levels started by the buttons use this too.
        for (int i = 0; i < 400 && !(MainInGameLogic.GetInstance() != null && MainInGameLogic.GetInstance().Initialized); i++)
            GameHost.Frames(1);
        GameHost.Frames(20);
    }

    public static CharacterMain Player { get { return MainProcessLogic.GetPlayer().GetComponent<CharacterMain>(); } }
}

public class LevelStartTests
{
    [Fact]
    public void PlayFromBriefingStartsTheLevelWithTheSavedGunAndObjectives()
    {
        NewGame.Start();
        GameHost.Execute("call MainMenu MainMenuView briefingButtonPressed");
        GameHost.Execute("call MainMenu MainMenuView playButtonPressed");
        LevelGame.WaitForLevel();
        GameHost.Execute("click Comics/ComicsCanvas/SkipButton");

        Assert.Equal("level_1001", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The reload label, objective progress, health and med kit count are the values a fresh
        // save starts level_1001 with.
        Assert.Equal("12/24", GameHost.Execute("text InGameCanvas/Controlls/Reload/Text"));
        Assert.Equal("0/1", GameHost.Execute("text InGameCanvas/HUD/OnScreenAchievementsRoot/CompleteLevel/Progress"));
        Assert.Equal(100f, LevelGame.Player.characterHealth);
        Assert.Equal(3, MainInGameLogic.GetInstance().cachedGameData.medKitAmount);

        // Skipped comics are gone, and the tutorial starts at once.
        Assert.Null(GameObject.Find("Comics"));
        Assert.Equal(1f, Time.timeScale);
        Fight.Until(() => UnityEngine.Object.FindObjectOfType<Tutorial>().container.Arrow1.activeSelf);
        Assert.Equal("Walk to the arrow.", GameHost.Execute("text ServiceCanvas/TalkingMessageBox/text"));
    }
}
