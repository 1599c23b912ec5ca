/*
 * Spins the object about Z at speed degrees per real second, so it keeps turning while paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LoadingRing : MonoBehaviour
{
	public float speed;

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, speed * Time.unscaledDeltaTime));
    }
}
