/*
 * Switches the scene between a comic sequence and gameplay. Start looks up the in-game canvas,
 * loads game data and begins the comic, which pauses time, shows the comic camera and canvas, and
 * disables the game canvas, camera and audio listener. comicsFinished reverses this swap, sets the
 * time scale to 1 and destroys this object. During a user's first session, the start,
 * watched-to-end and skip steps are each logged as metrics events.
 */
using UnityEngine;

public class ComicsEnabler : MonoBehaviour {
	public GameObject inGameCamera;
	GameObject inGameCanvas;
	public GameObject comicsCanvas;
	public GameObject comicsCamera;
	GameData data;

	void Awake () {
	}

	void Start () {
		inGameCanvas = MainProcessLogic.GetMainInGameCanvas().gameObject;
		data = new Service.GameDataFileWork ().LoadGameData ();
		comicsStart();
	}

	public void comicsStart() {
		Time.timeScale = 0;
		comicsCamera.gameObject.SetActive(true);
		comicsCanvas.gameObject.SetActive(true);
		inGameCanvas.gameObject.SetActive(false);
		inGameCamera.GetComponent<Camera>().enabled = false;
        inGameCamera.GetComponent<AudioListener>().enabled = false;
        
        if (MainProcessLogic.instance.userGameSession < 2)
        {
            ApplicationMetrica.FstSessionLogedEvent("First Session [step 4] Комикс запущен");
        }
        Debug.Log("started comics");
    }

    public void comicsFinished()
    {
        comicsFinished(false);
    }

    public void comicsFinished(bool _skipped)
    {
        Time.timeScale = 1;
		comicsCamera.gameObject.SetActive(false);
		comicsCanvas.gameObject.SetActive(false);
		inGameCanvas.gameObject.SetActive(true);
		inGameCamera.GetComponent<Camera>().enabled = true;
        inGameCamera.GetComponent<AudioListener>().enabled = true;
        
		// A skip is logged by SkipComics instead, so this event is sent only when the comic was
		// watched to the end.
		if(!_skipped && MainProcessLogic.instance.userGameSession < 2)
        {
            ApplicationMetrica.FstSessionLogedEvent("First Session [step 5] Комикс досмотрен");
        }
        Destroy(gameObject);
        Debug.Log("ended comics");
    }

    void Update () {
		
	}

	public void PlayButtonClicked()
	{
        comicsFinished();
    }

    public void SkipComics()
	{
		Monetization.instance.ShowAd(AdTypeShowLocation.SkipComics, () => { });
        if (MainProcessLogic.instance.userGameSession < 2)
        {
            ApplicationMetrica.FstSessionLogedEvent("First Session [step 5] Комикс пропущен");
        }
        comicsFinished(true);
    }
}
