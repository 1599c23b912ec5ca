/*
 * Kills the player with a single 1000-point hit and checks the dead panel. At 50 percent progress
 * there is no Revive, and Replay, once confirmed, restarts the level. At 55 percent, Revive is
 * offered three times, and each one restores full health, the running state and the joystick. A
 * fourth death offers no Revive.
 */
using UnityEngine;
using Xunit;

public class LossTests
{
    /// <summary>The player takes a deadly hit; the dead panel is up 2 s later.</summary>
    static GameObject Die()
    {
        LevelGame.Player.GetDamage(1000f, null);
        GameHost.Frames(50);
        return GameHost.Find("InGameCanvas/deadpanel(Clone)");
    }

    [Fact]
    public void DeathShowsTheDeadPanelAndReplayStartsTheLevelAgain()
    {
        LevelGame.Start("level_1003");
        // Progress is set to exactly 50, at which the Revive button stays hidden.
        MainInGameLogic.GetInstance().mainvariables.progressPercent = 50;
        GameObject panel = Die();

        Assert.Equal(MainInGameLogic.GameState.loose, MainInGameLogic.GetInstance().gameState);
        Assert.False(panel.transform.Find("Revive").gameObject.activeSelf);
        Assert.Null(GameObject.Find("InGameCanvas/Controlls/JoystickArea"));

        GameHost.Execute("click InGameCanvas/deadpanel(Clone)/Replay");
        // Replay asks for confirmation first, and button1 of the modal accepts it.
        GameHost.Execute("click InGameCanvas/InGameGUIModalWindow/button1");
        GameHost.Frames(10);
        LevelGame.WaitForLevel();
        Assert.Equal(CharacterStates.Active, LevelGame.Player.cachedCharacterController.characterState);
        Assert.Null(GameObject.Find("InGameCanvas/deadpanel(Clone)"));
    }

    [Fact]
    public void RevivePastHalfOfTheLevelAtMostThreeTimes()
    {
        LevelGame.Start("level_1003");
        MainInGameLogic.GetInstance().mainvariables.progressPercent = 55;
        for (int i = 0; i < 3; i++)
        {
            Die();
            GameHost.Execute("click InGameCanvas/deadpanel(Clone)/Revive");
            Assert.Equal(100f, LevelGame.Player.characterHealth);
            Assert.Equal(MainInGameLogic.GameState.running, MainInGameLogic.GetInstance().gameState);
            Assert.NotNull(GameObject.Find("InGameCanvas/Controlls/JoystickArea"));
        }
        Assert.False(Die().transform.Find("Revive").gameObject.activeSelf);
    }
}
