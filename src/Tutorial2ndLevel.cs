/*
 * Runs the second-level tutorial unless the game data marks it complete. The coroutine shows four
 * messages 0.5 s apart. It then goes through the markers in order: it shows each marker, waits for
 * the player to enter it, enables the animated paint-graffiti control, and waits for the graffiti
 * with the same index to be completed. At the end it stops the animation, resets the control's
 * scale and sets the completion flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial2ndLevel : MonoBehaviour
{
    [System.Serializable]
    public class Container : AbstractComponentContainer
    {
        public GameObject[] marker;
        public GraffityObject[] graffity;
    }

    public Container container;

    private void Start()
    {
        var gameData = MainProcessLogic.instance.postBox.gameData;
        if (!gameData.secondLevelTutorComplete)
        {
            StartCoroutine(TutorialRun());
        }
    }

    IEnumerator TutorialRun()
    {
        // The paint control stays hidden until the player reaches the first marker.
        MainController.instance.SetControllerVisibleAndAvailable(MainController.ControllerType.PaintGraffity, false);
        yield return new WaitForSeconds(1.5f);
        OnScreenMessager.DialogueMessage(Localization.value("second_level_tutor1", string.Empty), true);
        yield return new WaitForSeconds(0.5f);
        OnScreenMessager.DialogueMessage(Localization.value("second_level_tutor2", string.Empty), true);
        yield return new WaitForSeconds(0.5f);
        OnScreenMessager.DialogueMessage(Localization.value("second_level_tutor3", string.Empty), true);
        yield return new WaitForSeconds(0.5f);
        OnScreenMessager.InfoMessage(Localization.value("second_level_tutor4", string.Empty), true);
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < container.marker.Length; i++)
        {
            // Markers and graffiti are paired by index, so graffity needs at least as many entries
            // as marker.
            GraffityObject graffity = container.graffity[i];
            GameObject markerObject = container.marker[i];
            markerObject.SetActive(true);

            // Each pass of the loop makes a new flag, so the callback for one marker only releases
            // its own wait.
            var isPlayerInMarker = false;

            System.Action onMarkerEnterAction = () =>
                {
                    isPlayerInMarker = true;
                };

            // The marker calls back when the player's transform enters its cylinder. That callback
            // sets the flag the next wait polls.
            markerObject.GetComponent<MoveMarker>().SetupCylinderEnter(onMarkerEnterAction , MainController.instance.GetPlayer().transform);

            yield return new WaitUntil(() =>
            {
                return isPlayerInMarker;
            });
            MainController.instance.SetControllerVisibleAndAvailable(MainController.ControllerType.PaintGraffity, true);

            MainController.instance.GetControllerByType(MainController.ControllerType.PaintGraffity).GetComponent<Animation>().enabled = true;
            markerObject.SetActive(false);

            yield return new WaitUntil(() =>
            {
                return graffity.isCompleted;
            });
        }

        MainController.instance.GetControllerByType(MainController.ControllerType.PaintGraffity).GetComponent<Animation>().enabled = false;
        // With the Animation turned off, the control keeps whatever scale it had, so the scale is
        // set back to one.
        MainController.instance.GetControllerByType(MainController.ControllerType.PaintGraffity).transform.localScale = Vector3.one;

        // Start checks this flag, so the tutorial does not run again while this game data is in
        // use.
        MainProcessLogic.instance.postBox.gameData.secondLevelTutorComplete = true;


    }
}
