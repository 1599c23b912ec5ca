/*
 * Drives the in-level pause menu through scripted clicks and frame steps, and checks
 * Time.timeScale and which canvas objects exist after each step. The first test spends rounds and
 * uses the med kit control, leaves to the map through the confirmation window, and then reads the
 * save file to compare the ammo and hard money kept. The second test cuts the network through an
 * environment variable and expects the level to stay frozen, without its joystick, until Repeat is
 * pressed.
 */
using System;
using Service;
using UnityEngine;
using Xunit;

public class PauseMenuTests
{
    [Fact]
    public void PauseSettingsBackThenToTheMapKeepsTheMoneyAndAmmoSpent()
    {
        LevelGame.Start("level_1003", data => data.medKitAmount = 0);
        GameHost.Execute("click InGameCanvas/PauseButton");
        Assert.Equal(0f, Time.timeScale);
        // Settings replaces the game menu rather than opening over it, so GameMenu must be gone
        // while the scroll view is shown.
        GameHost.Execute("click InGameCanvas/GameMenu/Settings");
        Assert.NotNull(GameObject.Find("InGameCanvas/SettingsScrollView"));
        Assert.Null(GameObject.Find("InGameCanvas/GameMenu"));
        GameHost.Execute("click InGameCanvas/BackButton");
        Assert.NotNull(GameObject.Find("InGameCanvas/GameMenu"));
        // The first Back returns from settings to the game menu and the second closes the pause,
        // so time runs again at scale 1.
        GameHost.Execute("click InGameCanvas/BackButton");
        Assert.Null(GameObject.Find("InGameCanvas/GameMenu"));
        Assert.Equal(1f, Time.timeScale);

        // A press on the fire control at the given screen point, held for one frame, spends rounds
        // before the reload label is read further down.
        GameHost.Execute("down InGameCanvas/Controlls/FireControl 1140 160");
        GameHost.Frames(1);
        // Health is put below full before the MedKit click.
        LevelGame.Player.SetHealth(50f);
        GameHost.Execute("click InGameCanvas/Controlls/MedKit");

        GameHost.Execute("click InGameCanvas/PauseButton");
        GameHost.Execute("click InGameCanvas/GameMenu/ToMap");
        Assert.Equal("Return to the map?", GameHost.Execute("text InGameCanvas/InGameGUIModalWindow/question"));
        // The reload label holds two counts separated by a slash, so "12/20" gives rounds {12,
        // 20}, and the saved ammo must equal their sum, 32.
        int[] rounds = Array.ConvertAll(GameHost.Execute("text InGameCanvas/Controlls/Reload/Text").Split('/'), int.Parse);
        GameHost.Execute("click InGameCanvas/InGameGUIModalWindow/button1");
        // Sixty frames let the scene change finish before the active scene and the save file are
        // read.
        GameHost.Frames(60);
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        GameData saved = new GameDataFileWork().LoadGameData();
        Assert.InRange(saved.weapons["gun"].ammo, 0, 35);
        Assert.Equal(rounds[0] + rounds[1], saved.weapons["gun"].ammo);
        Assert.Equal(2, saved.getHardMoneyAmount());
    }

    [Fact]
    public void LostConnectionPausesTheLevelUntilRepeat()
    {
        LevelGame.Start("level_1003");
        // The variable is set only after the level has started, and 220 frames are stepped so that
        // the error window has appeared before its text is read.
        Environment.SetEnvironmentVariable("GAME_NETWORK", "none");
        GameHost.Frames(220);
        Assert.Equal("No connection to the network", GameHost.Execute("text InGameCanvas/InGameConnectionErrorWindowPrefab(Clone)/Text"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("InGameCanvas/Controlls/JoystickArea"));

        // The variable is cleared before Repeat is clicked, so the retry finds the network and the
        // level resumes at time scale 1.
        Environment.SetEnvironmentVariable("GAME_NETWORK", null);
        GameHost.Execute("click InGameCanvas/InGameConnectionErrorWindowPrefab(Clone)/Repeat");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("InGameCanvas/Controlls/JoystickArea"));
    }
}
