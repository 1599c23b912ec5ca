/*
 * Full-screen loader that shows random hints and a progress bar while a scene loads from a bundle.
 * A call to loadLevel stores the retry and back actions and caches the level and ad flag. It then
 * shows the panel and starts a coroutine that drives the scene loader. The loader reports back
 * through OnStart, OnProgress, OnError and OnEndLoading, passing this object as its invoker. On
 * error, a modal offers retry or back.
 */
using System;
using System.Collections;
using Service;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour, I_SceneLoaderInvoker
{
    protected BundleLoader.AsyncOpWrapper aoWrapper;
    private const SceneLoader.SceneLoadSource sceneLoadSource = SceneLoader.SceneLoadSource.Bundle;


    public GameObject backPanel;
    public Slider progressBar;
    public float loadingSmoothness;

    protected bool isRealLoadingProgressGoing = false;

    public GameObject circleLoadingIndicator;

    public Container container;

    private Action againAction;
    private Action backAction;

    private string cachedLevelName;
    private bool cachedisAdEnabled;

    private float timer;
    /// <summary>
    /// Seconds a hint text stays before Update swaps it.
    /// </summary>
    private const float TIMER_THRESHOLD = 7f;

    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public Text hintTextComponent;
        public Image hintImageComponent;

        public Sprite[] hintSptrites;
        public string[] hintText;
    }

    public bool allowSceneActivation = true;

    public void loadLevel(string _levelName, 
                          bool isAdsEnabled,
                          Action _againAction = null,
                          Action _backAction = null)
    {

        // Without a caller-supplied retry, the retry reloads the cached level with the cached ad
        // flag.
        if (_againAction == null)
        {
            againAction = () => RestartLevelLoading();
        }else
        {
            againAction = _againAction;
        }

        if (_backAction == null)
        {
            // Without a caller-supplied back action, back just hides this screen.
            backAction = () => HideLoadingScreen();
        }else
        {
            backAction = _backAction;
        }

        // Cached so RestartLevelLoading can repeat the call without arguments.
        cachedLevelName = _levelName;
        cachedisAdEnabled = isAdsEnabled;

        ShowLoadingScreen();

        StartCoroutine(loadLevelWithRealProgress(cachedLevelName, isAdsEnabled));
    }

    public void RestartLevelLoading()
    {
        // Starts a fresh coroutine and does not stop any that is still running.
        StartCoroutine(loadLevelWithRealProgress(cachedLevelName, cachedisAdEnabled));
    }

    void ShowLoadingScreen()
    {
        gameObject.SetActive(true);
        backPanel.SetActive(true);
        circleLoadingIndicator.SetActive(true);
    }

    void HideLoadingScreen()
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // A new hint text and sprite are chosen each time the screen becomes active.
        LoadHintText();
        LoadHintSprite();
    }

    void LoadHintText()
    {
        // Integer Random.Range excludes the upper bound, so index falls in [0, n). The array needs
        // at least one entry, because with n = 0 the index is 0 and the lookup fails.
        int n = container.hintText.Length;

        int index = UnityEngine.Random.Range(0, n);

        container.hintTextComponent.text = Localization.value(container.hintText[index]);

        // Resets the hint timer. Update compares against it, so with the text shown at time 10 the
        // next change happens just after 17.
        timer = Time.time;
    }

    void LoadHintSprite()
    {
        int n = container.hintSptrites.Length;

        int index = UnityEngine.Random.Range(0,n);

        container.hintImageComponent.sprite = container.hintSptrites[index];
    }

    public IEnumerator loadLevelWithRealProgress(string levelName, bool isAdsEnabled)
    {
        // One-second delay before loading begins, so the screen is visible first.
        yield return new WaitForSeconds(1);

        // Low priority trades load speed for smoother frames while loading.
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        aoWrapper = new SceneLoader().LoadSceneAsync(levelName, sceneLoadSource, this);

        while(!aoWrapper.ao._isDone)
        {
            isRealLoadingProgressGoing = true;

			if (aoWrapper.ao._progress == 0.98f && !allowSceneActivation) 
			{

			}
			// Real-time wait keeps polling every 0.1 s even when Time.timeScale is 0.
			yield return new WaitForSecondsRealtime (0.1f);

            // On error the coroutine exits. Recovery is left to the OnError dialog's buttons.
            if (aoWrapper.ao._isError)
            {
                yield break;
            }
        }

		yield break;
    }

    public virtual void OnProgress(float _progress)
    {
        progressBar.value = _progress;
    }

    public virtual void OnError(string errMess)
    {
        // The first button triggers the retry action and the second the back action. Both titles
        // are empty strings.
        var buttonsData = new AbstractModalWindow.ButtonElement[]
        {
            
            new AbstractModalWindow.ButtonElement()
            {
                title = string.Empty,
                action = againAction
            },
            
            new AbstractModalWindow.ButtonElement()
            {
                title = string.Empty,
                action = backAction
            },
        };

        NetworkErrorModalWindow.Show(string.Empty, buttonsData);
    }

    public virtual void OnStart()
    {
        // Switches from the indeterminate spinner to the progress bar once loading starts.
        circleLoadingIndicator.SetActive(false);
        progressBar.gameObject.SetActive(true);
    }

    public void Close()
    {
        
    }

    public void OnEndLoading()
    {
        // Spinner comes back after loading, while the bar is hidden.
        circleLoadingIndicator.SetActive(true);
        progressBar.gameObject.SetActive(false);
    }

    void Update()
    {
        // Only the text rotates here. The sprite changes only on OnEnable.
        if((timer + TIMER_THRESHOLD) < Time.time)
        {
            LoadHintText();
        }
    }
}
