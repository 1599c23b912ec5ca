/*
 * Pauses and resumes time for a comics canvas: stop sets the time scale to zero, and
 * comicsFinished hides the canvas and restores it to one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicsTest : MonoBehaviour {
    public Canvas comicsCanvas;

    private Text textComponent;
    private string key;

	// Use this for initialization
	void Awake () {
    }

    void stop()
    {
        Time.timeScale = 0;
    }

    public void comicsFinished()
    {
        comicsCanvas.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    void getLocalizationFile()
    {
        textComponent.text = Localization.value(key, "RU");
    }
}
