/*
 * The static constructor subscribes OnSceneLoaded to scene loads. The next load starts PlayVideo
 * on the VideoPlayer found in the scene. PlayVideo unsubscribes straight away, so it runs only
 * once, and then calls MainProcessLogic's OnEntrySceneEnd and ends without yielding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VideoPlayer:MonoBehaviour
{
    public Image banner;
    static VideoPlayer instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<VideoPlayer>();
            return _instance;
        }
    }
    static VideoPlayer _instance;

    static VideoPlayer()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public static void OnSceneLoaded(Scene s, LoadSceneMode m)
    {
        instance.StartCoroutine(PlayVideo());
    }

    public static IEnumerator PlayVideo()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        MainProcessLogic.instance.OnEntrySceneEnd();
        yield break;
    }
}
