using System;
using Service;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PauseMenuTests
{
    [Fact]
    public void PauseSettingsBackThenToTheMapKeepsTheMoneyAndAmmoSpent()
    {
        LevelGame.Start("level_1003", data => data.medKitAmount = 0);
        GameHost.Execute("call InGameCanvas GameMenuView menuButtonPressed");
        Assert.Equal(0f, Time.timeScale);
        GameHost.Execute("call InGameCanvas GameMenuView settingsButtonPressed");
        Assert.NotNull(GameObject.Find("InGameCanvas/SettingsScrollView"));
        Assert.Null(GameObject.Find("InGameCanvas/GameMenu"));
        GameHost.Execute("call InGameCanvas GameMenuView backButtonPressed");
        Assert.NotNull(GameObject.Find("InGameCanvas/GameMenu"));
        GameHost.Execute("call InGameCanvas GameMenuView backButtonPressed");
        Assert.Null(GameObject.Find("InGameCanvas/GameMenu"));
        Assert.Equal(1f, Time.timeScale);

        GameHost.Find("InGameCanvas/Controlls/FireControl").GetComponent<ActionController>().OnPointerDown(new PointerEventData(EventSystem.current));
        GameHost.Frames(1);
        LevelGame.Player.SetHealth(50f);
        GameHost.Find("InGameCanvas/Controlls/MedKit").GetComponent<FirstAidController>().OnPointerDown(new PointerEventData(EventSystem.current));

        GameHost.Execute("call InGameCanvas GameMenuView menuButtonPressed");
        GameHost.Execute("call InGameCanvas GameMenuView toMainMenuPressed");
        InGameGUIModalWindow window = GameHost.Find("InGameCanvas/InGameGUIModalWindow").GetComponent<InGameGUIModalWindow>();
        Assert.Equal("Return to the map?", window.question.text);
        int[] rounds = Array.ConvertAll(GameHost.Execute("text InGameCanvas/Controlls/Reload/Text").Split('/'), int.Parse);
        window.button1.onClick.Invoke();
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
        Environment.SetEnvironmentVariable("GAME_NETWORK", "none");
        GameHost.Frames(220);
        GameObject window = GameHost.Find("InGameCanvas/InGameConnectionErrorWindowPrefab(Clone)");
        Assert.Equal("No connection to the network", GameHost.Execute("text InGameCanvas/InGameConnectionErrorWindowPrefab(Clone)/Text"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("InGameCanvas/Controlls/JoystickArea"));

        Environment.SetEnvironmentVariable("GAME_NETWORK", null);
        GameHost.Call(window, "InGameConnectionErrorWindowScript", "Repeat");
        GameHost.Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("InGameCanvas/Controlls/JoystickArea"));
    }
}
