/*
 * Handles the in-game menu buttons: sliding the settings panel in and out, restarting the current
 * level, and returning to the map. The restart and map actions sit behind a two-button
 * confirmation unless told otherwise, and they request interstitial ads. While the menu object is
 * enabled, it also checks connectivity every ten seconds and opens a connection-error window when
 * the network is unreachable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;

public class InGameMenuElementsLogic : MonoBehaviour {
    [Serializable]
    public class ComponentContainer
    {
        public Text moneyComponent;
    }
    /// <summary>
    /// Bundles the options for returning to the map; the constructor always replaces the field
    /// defaults.
    /// </summary>
    public class ToMapParamsContainer
    {
        public Action _yesAction;
        public bool needToConfirm = true;
        public bool needToShowAd = true;
        public ToMapParamsContainer(Action _action, bool _needToConfirm, bool _needToSHowAd)
        {
            _yesAction = _action;
            needToConfirm = _needToConfirm;
            needToShowAd = _needToSHowAd;
        }
    }

	public ComponentContainer componentContainer;

    bool debugstop = false;

    public void OnSettingsPressed()
    {
        Transform panel = transform.SearchHierarchyForChild("SettingsScrollView",true);
        panel.gameObject.SetActive(true);
        panel.GetComponent<Animator>().Play("MainMenu_slide_in_settings");
    }

    public void SettingsHide()
    {
        Transform settingsScrollView = transform.SearchHierarchyForChild("SettingsScrollView", true);
        settingsScrollView.GetComponent<Animator>().Play("MainMenu_slide_out_settings");
        // The panel is deactivated only after the slide-out time has passed in real time, so the
        // animation can finish even while the game is paused.
        float animationLenght = 0.8f;
        StartCoroutine(Extensions.WaitTime(this, animationLenght, () => 
        {
            settingsScrollView.gameObject.SetActive(false);
        }, TimeType.RealTime));
    }

    public void OnReplayPressed()
    {
        OnReplayPressed(null);
    }

    /// <summary>
    /// Asks for confirmation first. On yes, the game is closed and the big map hidden, and after
    /// 0.3 seconds of real time the current scene name is put in the post box and the loading scene
    /// is loaded. An interstitial ad is requested at the same moment, and _yesAction runs only from
    /// that ad's callback.
    /// </summary>
    public void OnReplayPressed(Action _yesAction = null)
    {
        UnityAction uAction = new UnityAction(() => {
            Debug.Log("restarting.......",true);
            MainProcessLogic.instance.CloseGame();
            UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            ApplicationMetrica.LoggedEvent("Рестарт на уровене " + scene.name);
            GetComponentInChildren<IngameMap>().ShowBigMap(false);
            // The scene was captured before the delay, so the reload targets the scene that was
            // active when yes was pressed.
            StartCoroutine(Extensions.WaitTime(this, 0.3f, () =>
            {
                MainProcessLogic.instance.postBox.sceneToLoad = scene.name;
                UnityEngine.SceneManagement.SceneManager.LoadScene("loadingscene");
            }, TimeType.RealTime));
            Monetization.instance.ShowAd(Appodeal.INTERSTITIAL, ()=> {
                if (_yesAction != null)
                {
                    _yesAction();
                }
            },null);

        });
        UnityAction uActionNo = new UnityAction(() => {
        });
        InGameGUIModalWindow.Instance().choice2Buttons("missionreplay", uAction, uActionNo);
    }

    public void OnToMapMenuButton()
    {
        OnToMapMenuButton(new InGameMenuElementsLogic.ToMapParamsContainer(null, true, true));
    }

    public void OnToMapMenuButton(Action _yesAction = null, bool needToConfirm = true)
    {
        OnToMapMenuButton(new InGameMenuElementsLogic.ToMapParamsContainer(_yesAction, needToConfirm, true));
    }

    public void OnToMapMenuButton(ToMapParamsContainer _params)
    {
        Action _yesAction = _params._yesAction;
        bool needToConfirm = _params.needToConfirm;
        bool needToShowAd = _params.needToShowAd;
        // On yes, the caller's action runs first, and then the cached game data is saved into the
        // post box game data before the map is requested and the game closed.
        UnityAction uAction = new UnityAction(() =>
        {
        if (_yesAction != null)
        {
            _yesAction();
        }
        MainInGameLogic.GetInstance().cachedGameData.SaveToGameData(MainProcessLogic.instance.postBox.gameData);
            // Where no IngameMap exists under this object, GetComponentInChildren gives null and
            // the call throws. The exception is caught so that the rest of the return still runs.
            try {
                GetComponentInChildren<IngameMap>().ShowBigMap(false);
            }
            catch
            {
                Debug.Log("Map is not found dnotworry. 1st scene w/o map ");
            }
            MainProcessLogic.instance.ToMapOnMainMenuScene();
        MainProcessLogic.instance.CloseGame();
        // An ad is shown only when the caller asks for one and ads are not disabled in game data.
        if (needToShowAd && !MainProcessLogic.instance.postBox.gameData.adDisabled)
        {
                Monetization.instance.ShowAd(Appodeal.INTERSTITIAL, () => {}, null);
        }
        });
        UnityAction uActionNo = new UnityAction(() => {
        });
        // When no confirmation is needed, the yes action runs at once, inside this call.
        if (needToConfirm)
        {
            InGameGUIModalWindow.Instance().choice2Buttons("returntomap", uAction, uActionNo);
        } else
        {
            uAction();
        }
    }

    public void ClickSound()
    {
        AudioSource audSource = GetComponent<AudioSource>();
        // The click clip is loaded again on each press, and any failure in loading or playing only
        // logs an error.
        try
        {
            AudioClip clip = ResourceManager.instance.GetResourceItemAsObject("audio/misc/clicksound") as AudioClip;
            audSource.PlayOneShot(clip);
        }
        catch
        {
            Debug.LogError("clicksound error",true);
        }
    }

    public void StartNetWorkCheck()
    {
        // The first check comes after 10 seconds and then repeats every 10 seconds; the method is
        // invoked by name.
        InvokeRepeating("NetworkCheck",10,10);
    }

    public void StopNetworkCheck()
    {
        CancelInvoke("NetworkCheck");
    }

    void NetworkCheck()
    {
        // The branch runs when the device reports no reachability, or whenever debugstop is set.
        if (Application.internetReachability == NetworkReachability.NotReachable || debugstop)
        {
            // The isPresent flag keeps repeated checks from opening a second window while one is
            // already shown.
            if (!InGameConnectionErrorWindowScript.isPresent)
            {
                GameObject prefab = ResourceManager.instance.GetResourceItemAsObject(@"GUI/Panels/InGameConnectionErrorWindowPrefab") as GameObject;
                GameObject createdObject = Instantiate(prefab, GetComponent<RectTransform>());
                createdObject.GetComponent<RectTransform>().localScale = Vector3.one;
                createdObject.GetComponent<InGameConnectionErrorWindowScript>().Init(this);
            }
        }
    }

    /// <summary>
    /// Checks run only while this object is enabled, and OnDisable cancels them.
    /// </summary>
    private void OnEnable()
    {
        StartNetWorkCheck();
    }

    private void OnDisable()
    {
        StopNetworkCheck();
    }

}
