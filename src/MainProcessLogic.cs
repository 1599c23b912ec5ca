using System;
using System.Collections;
using Service;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's process object, on the root of the EntryPoint scene and kept across scene loads. It
/// holds the data passed from scene to scene (postBox), the weapon abilities and the state of the
/// running level, and moves between the main menu and the levels through the loading scene.
/// </summary>
public class MainProcessLogic : MonoBehaviour
{
    public const string WEAPON_ABILITIES_RESOURCE = "WeaponAbilities";

    public static MainProcessLogic instance = null;

    /// <summary>
    /// What one scene leaves for the next: the scene the loading scene loads, an action the loading
    /// scene runs once, and the player's game data.
    /// </summary>
    public class PostBox
    {
        public string sceneToLoad;
        public Action loadingSceneScenario = () => { };
        public GameData gameData;
    }

    public PostBox postBox = new PostBox();
    public Weapon.WeaponAbilitiesSet weaponAbilitiesSet;
    public InAppManager inapManager;
    public bool tutorialRun;
    /// <summary>
    /// Number of the current launch, counted in the saved game data; 1 on the first launch.
    /// </summary>
    public int userGameSession;

    private bool gameProcessReady = false;

    private MainInGameLogic _mainIngameLogicInstance;
    /// <summary>
    /// The MainInGameLogic of the running level, looked up on first use after each level load.
    /// </summary>
    public MainInGameLogic mainIngameLogicInstance
    {
        get
        {
            if (_mainIngameLogicInstance == null)
                _mainIngameLogicInstance = FindObjectOfType<MainInGameLogic>();
            return _mainIngameLogicInstance;
        }
    }

    private static Transform mainInGameCanvas;

    /// <summary>
    /// Only the first instance is kept; a second one (the EntryPoint loaded again) destroys itself.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            inapManager = GetComponent<InAppManager>();
            weaponAbilitiesSet = Weapon.WeaponAbilitiesSet.Load(WEAPON_ABILITIES_RESOURCE);

            GameDataFileWork dataFileWork = new GameDataFileWork();
            postBox.gameData = dataFileWork.LoadGameData();
            postBox.gameData.userGameSession++;
            userGameSession = postBox.gameData.userGameSession;
            dataFileWork.SaveGameData(postBox.gameData);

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
    /// Each scene starts from the saved data, so a level sees what the main menu saved.
    /// </summary>
    private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
    {
        postBox.gameData = new GameDataFileWork().LoadGameData();
    }

    /// <summary>
    /// Called by VideoPlayer once the EntryPoint scene has loaded: goes on to the main menu.
    /// </summary>
    public void OnEntrySceneEnd()
    {
        LoadThroughLoadingScene(Defaults.mainMenuName);
    }

    private void LoadThroughLoadingScene(string _sceneName)
    {
        postBox.sceneToLoad = _sceneName;
        SceneManager.LoadScene(Defaults.loadingSceneName);
    }

    /// <summary>
    /// Back to the main menu with its level map open.
    /// </summary>
    public void ToMapOnMainMenuScene()
    {
        postBox.loadingSceneScenario = () =>
        {
            GetComponent<OpenMainMenuMap>().mapRequested = true;
        };
        LoadThroughLoadingScene(Defaults.mainMenuName);
    }

    /// <summary>
    /// Called by the level's MainInGameLogic once it is initialized.
    /// </summary>
    public void OpenGameEvent()
    {
        gameProcessReady = true;
    }

    public bool IsGameProcessReady()
    {
        return gameProcessReady;
    }

    /// <summary>
    /// Ends the running level: its data is saved and time runs again.
    /// </summary>
    public void CloseGame()
    {
        gameProcessReady = false;
        new GameDataFileWork().SaveGameData(postBox.gameData);
        Time.timeScale = Defaults.TimeScale;
    }

    /// <summary>
    /// Runs a coroutine on this kept object, so it goes on when the caller is destroyed.
    /// </summary>
    public Coroutine ExecuteThread(IEnumerator _routine)
    {
        return StartCoroutine(_routine);
    }

    /// <summary>
    /// The level's "InGameCanvas", kept once found, so it is still returned while the canvas is
    /// switched off (comics).
    /// </summary>
    public static Transform GetMainInGameCanvas()
    {
        if (mainInGameCanvas == null)
        {
            GameObject canvas = GameObject.Find(Defaults.InGameCanvasName);
            mainInGameCanvas = canvas == null ? null : canvas.transform;
        }
        return mainInGameCanvas;
    }

    /// <summary>
    /// The player of the running level, or null. Pass false when polling for a player that may not
    /// exist yet, so no error is logged.
    /// </summary>
    public static GameObject GetPlayer(bool _logIfMissing = true)
    {
        GameObject player = MainController.instance == null ? null : MainController.instance.GetPlayer();
        if (player == null && _logIfMissing)
        {
            Debug.LogError("No player in scene");
        }
        return player;
    }
}
