/*
 * Logs a cut-scene metrics event with the current level name each time this object is enabled.
 */
using UnityEngine;

public class IntroObject : MonoBehaviour {
    string firstLevelName => Service.SceneLoader.GenerateLevelName(1, 1);

    void OnEnable () {
        var levelName = Extensions.GetLevelName();
        ApplicationMetrica.LoggedEvent("Кат сцена " + levelName + " уровень");
    }
    void OnDisable () {
    }
}
