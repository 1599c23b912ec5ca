using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The canvas of the EntryPoint scene, kept across scene loads. It holds the loading screen and
/// counts the modal windows that are open.
/// </summary>
public class ServiceCanvas : MonoBehaviour
{
    public static ServiceCanvas instance = null;

    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public LoadingScreen loadingScreen;
    }

    public Container container;

    /// <summary>
    /// Raised by each modal window or message box while it is shown, lowered when it closes.
    /// </summary>
    public int activeWindows = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    /// <summary>
    /// The loading screen stays up until the scene it loads has arrived.
    /// </summary>
    private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
    {
        container.loadingScreen.gameObject.SetActive(false);
    }
}
