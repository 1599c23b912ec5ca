/*
 * Fades a full-screen black Image by changing its alpha in a coroutine. It starts a fade-out
 * whenever the component is enabled, and stops that coroutine on disable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlackScreenFader :MonoBehaviour
{

    private Image image;
    private float alpha;
    private int direction;
    private IEnumerator coroutine;
    private float speedModifer = 1f;

    void OnEnable()
    {
        Fade();
    }

    void OnDisable()
    {
        StopCoroutine(coroutine);
    }


    /// <summary>
    /// Passing true fades from opaque to clear, and the Image is hidden at the end. Passing false
    /// fades from clear to opaque, and the Image stays shown. Any running fade is stopped first, so
    /// only one coroutine changes the alpha.
    /// </summary>
    public void Fade(bool _fadeDirection = true, float _speedModifier = 1f)
    {
        speedModifer = _speedModifier;
        image = gameObject.GetComponent<Image>();
        image.enabled = true;
        if (_fadeDirection)
        {
            alpha = 1;
            direction = -1;
        }
        else
        {
            alpha = 0;
            direction = 1;
        }

        if (coroutine != null)
            StopCoroutine(coroutine);
        coroutine = FadeProcess();
        StartCoroutine(coroutine);

    }


    private IEnumerator FadeProcess()
    {
        var startTime = Time.time;
        while (true)
        {
            image.color = new Color(0, 0, 0, alpha);
            var deltaTIme = Time.time - startTime;
            // The step grows with the time since the fade began, so the fade speeds up. With 0.02
            // s ticks and modifier 1, the summed steps 0.0006·k pass 1 after about 58 ticks, a
            // little over a second.
            alpha += deltaTIme * 0.03f * direction * speedModifer;
            yield return new WaitForSeconds(0.02f);
            if (direction < 0 && alpha <= 0f)
            {
                break;
            }
            else if (direction > 0 && alpha >= 1f)
            {
                break;
            }
        }
        if (direction < 0)
        {
            image.enabled = false;
        }
    }
}
