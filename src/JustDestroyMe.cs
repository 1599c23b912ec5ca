/*
 * Sets this object's active state, and pauses time at 0 or resumes it at 1.
 */
using UnityEngine;

public class JustDestroyMe : MonoBehaviour {

    public void TurnMe(bool state)
    {
        gameObject.SetActive(state);
    }

    public void SetPause(bool pause)
    {
        Time.timeScale = pause ? 0 : 1;
    }

}
