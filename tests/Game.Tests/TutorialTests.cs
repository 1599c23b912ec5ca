/*
 * Plays the tutorials of levels 1001 and 1002 by stepping frames through the Fight helpers, and
 * checks the tutorial objects, the dialogue text and the controls at each stage. The first test
 * pages through the intro comics while time is stopped, then follows the arrows and can groups to
 * the win and the results panel. The second test dismisses the opening message boxes and paints
 * the graffiti at each marker in turn. Dialogue reads the talking message box text again on each
 * access.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static string Dialogue { get { return GameHost.Execute("text ServiceCanvas/TalkingMessageBox/text"); } }

    [Fact]
    public void IntroComicsThenTheFirstLevelTutorialToTheResults()
    {
        LevelGame.Start("level_1001", data => Fight.Objectives(data, "level_1001"));
        // The comics run with time stopped and without the in-game canvas until Play is pressed.
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("InGameCanvas"));
        // The same label is kept across clicks: Next changes its text within Page0 until the third
        // click moves on to Page1.
        Text label = GameHost.Find("Comics/ComicsCanvas/Pages/Page0/DialogLabel").GetComponent<Text>();
        Assert.Equal(Localization.value("comics1_1"), label.text);
        GameHost.Execute("click Comics/ComicsCanvas/NextButton");
        Assert.Equal(Localization.value("comics1_2"), label.text);
        GameHost.Execute("click Comics/ComicsCanvas/NextButton");
        Assert.Equal(Localization.value("comics2_1"), GameHost.Execute("text Comics/ComicsCanvas/Pages/Page1/DialogLabel"));
        Assert.NotNull(GameObject.Find("Comics/ComicsCanvas/NextButton"));
        GameHost.Execute("click Comics/ComicsCanvas/NextButton");
        // Next disappears on the last page and leaves only Play.
        Assert.Null(GameObject.Find("Comics/ComicsCanvas/NextButton"));
        GameHost.Execute("click Comics/ComicsCanvas/PlayButton");
        Assert.Null(GameObject.Find("Comics"));
        Assert.NotNull(GameObject.Find("InGameCanvas"));
        Assert.Equal(1f, Time.timeScale);

        Tutorial.Container tutorial = Object.FindObjectOfType<Tutorial>().container;
        // Each stage waits until the tutorial shows its next object, and the number passed with a
        // wait bounds that wait.
        Fight.Until(() => tutorial.Arrow1.activeSelf);
        Assert.Equal("Walk to the arrow.", Dialogue);
        Fight.WalkTo(tutorial.Arrow1.transform.position);
        Fight.Until(() => tutorial.cans1[0].activeSelf, 20);
        Assert.Equal("Shoot the cans.", Dialogue);
        Fight.ShootDown(tutorial.cans1);
        Fight.Until(() => tutorial.cans2[0].activeSelf, 200);
        // The aim control has to be active by the time the second can group appears.
        Assert.True(MainController.instance.GetControlActive("Aim"));
        Fight.ShootDown(tutorial.cans2);
        Fight.Until(() => tutorial.Arrow2.activeSelf, 200);
        Fight.WalkTo(tutorial.Arrow2.transform.position);
        Fight.Until(() => tutorial.cans3[0].activeSelf, 20);
        Fight.ShootDown(tutorial.cans3);
        Fight.Until(() => tutorial.cans4[0].activeSelf, 200);
        // The fourth can group is shot with the sniper rifle, and the weapon returns to the gun
        // once the bots appear.
        Assert.Equal("sniperrifle", LevelGame.Player.currentWeapon.weaponName);
        Fight.ShootDown(tutorial.cans4);
        Fight.Until(() => tutorial.bots[0].activeSelf, 200);
        Assert.Equal("gun", LevelGame.Player.currentWeapon.weaponName);
        Assert.Equal("Well done! You are ready.", Dialogue);

        Fight.Shoot(() => MainInGameLogic.GetInstance().gameState == MainInGameLogic.GameState.win);
        // The panel may exist before its authority text is filled, so the wait needs both
        // conditions.
        Fight.Until(() => Object.FindObjectOfType<LevelCompleteModalPanel>() != null && Object.FindObjectOfType<LevelCompleteModalPanel>().authorityText.text != "", 1000);
        LevelCompleteModalPanel panel = Object.FindObjectOfType<LevelCompleteModalPanel>();
        // Continue starts disabled and becomes usable within the next wait. Double and replay are
        // not offered after this tutorial.
        Assert.False(panel.continueButton.interactable);
        Fight.Until(() => panel.continueButton.interactable, 20);
        Assert.True(panel.continueButton.interactable);
        Assert.False(panel.doubleButton.interactable);
        Assert.False(panel.replayButton.gameObject.activeSelf);
    }

    [Fact]
    public void SecondLevelGraffitiTutorialLeadsToEachMarkerToPaint()
    {
        LevelGame.Start("level_1002");
        // Three talking boxes and then one info box each stop time, so each click waits until the
        // time scale is 0.
        foreach (string box in new[] { "TalkingMessageBox", "TalkingMessageBox", "TalkingMessageBox", "InfoMessageBox" })
        {
            Fight.Until(() => Time.timeScale == 0f, 100);
            GameHost.Execute("click ServiceCanvas/" + box);
        }
        Tutorial2ndLevel.Container tutorial = Object.FindObjectOfType<Tutorial2ndLevel>().container;
        // The lambda reads i during Fight.Until inside the same iteration, so the shared loop
        // variable still names the current marker.
        for (int i = 0; i < tutorial.marker.Length; i++)
        {
            Fight.Until(() => tutorial.marker[i].activeSelf, 100);
            Assert.False(tutorial.graffity[i].isCompleted);
            Fight.WalkTo(tutorial.marker[i].transform.position);
            // Two frames after arriving let the marker hide itself and turn on the Graffity
            // control.
            GameHost.Frames(2);
            Assert.True(MainController.instance.GetControlActive("Graffity"));
            Assert.False(tutorial.marker[i].activeSelf);
            // Painting is triggered straight through the controller, not by clicking the control.
            MainController.instance.ControllerValueChange(MainController.ControllerType.PaintGraffity, null);
            Assert.True(tutorial.graffity[i].isCompleted);
        }
        GameHost.Frames(2);
        // After the last marker, the completion flag is set in the game data and the Graffity
        // control's animation is turned off.
        Assert.True(MainProcessLogic.instance.postBox.gameData.secondLevelTutorComplete);
        Assert.False(GameHost.Find("InGameCanvas/Controlls/Graffity").GetComponent<Animation>().enabled);
    }
}
