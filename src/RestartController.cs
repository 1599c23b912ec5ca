/*
 * Restart button: a press kills the player character, waits two seconds, closes the game, and
 * reloads the active scene directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class RestartController : Controller {
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void OnPointerDown(PointerEventData data)
    {
        MainController.instance.GetPlayer().GetComponent<PlayerCharacterController>().Die();
        StartCoroutine(RestartLevel());
    }

    IEnumerator RestartLevel()
    {
        Debug.Log("restarting.......",true);
        // WaitForSeconds uses scaled time, so with a zero time scale the restart waits until time
        // runs again.
        yield return new WaitForSeconds(2.0f);
        MainProcessLogic.instance.CloseGame();
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene.name);
    }
}
