/*
 * Runs at the start of the loading scene. It picks the target scene, either from the serialized
 * debug name or from the main logic's post box. It runs the post box's one-shot scenario, then
 * hands the scene to the shared loading screen. The loading screen gets a retry action for the
 * same scene and a back action that loads the main menu.
 */
using System;
using Service;
using UnityEngine;


public class LoadingSceneObject : MonoBehaviour
{
    [SerializeField]
    string debugSceneName;

    static Action wl;

    void Start()
    {
        Animator anim = GetComponent<Animator>();
        if(anim != null)
        {
            anim.Play("FadeIn");
        }


        string sceneNameToLoad = null;
        try
        {
            // A non-empty debug name overrides the posted scene. If reading the post box throws,
            // the name stays null and no load starts.
            sceneNameToLoad = String.IsNullOrEmpty(debugSceneName) ? MainProcessLogic.instance.postBox.sceneToLoad : debugSceneName;
        }
        catch
        {
            Debug.LogError("Error receiveing scenename");
        }


        try
        {
            MainProcessLogic.instance.postBox.loadingSceneScenario();
            // Replaced with an empty lambda so the scenario runs only once and does not run again
            // on a later pass through this scene.
            MainProcessLogic.instance.postBox.loadingSceneScenario = () => { };
        }
        catch
        {
            Debug.LogError("Error receiveing loadingSceneScenario");
        }



        StartSceneLoad(sceneNameToLoad);
    }

    void StartSceneLoad(string _sceneName)
    {
        Action _againAction = () => StartSceneLoad(_sceneName);
        Action _backAction = () => StartSceneLoad("MainMenu");

        // A null name, from a failed lookup, leaves the scene idle without calling the loading
        // screen.
        if(_sceneName != null)
        {
            LoadingScreen loadingScreen = ServiceCanvas.instance.container.loadingScreen;
            GameDataFileWork dataFileWork = new GameDataFileWork();
            // Game data is read from the save file each time, so the ad flag reflects the latest
            // save.
            GameData gData = dataFileWork.LoadGameData();

            loadingScreen.loadLevel(_sceneName,
                !gData.adDisabled,
                _againAction,
                _backAction);
        }
    }
}
