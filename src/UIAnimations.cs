using UnityEngine;

/// <summary>
/// Shows and hides UI objects. An "in" switches the object on and makes it opaque, an "out" makes
/// it transparent and switches it off (the Alpha variants only change the transparency); each
/// plays its state on the object's Animator when it has one.
/// </summary>
public static class UIAnimations
{
    public static void objectFadeIn(GameObject _object)
    {
        In(_object, "FadeIn");
    }

    public static void objectFadeOut(GameObject _object)
    {
        Out(_object, "FadeOut");
    }

    public static void loadScreen(GameObject _object)
    {
        In(_object, "LoadScreen");
    }

    public static void unloadScreen(GameObject _object)
    {
        Out(_object, "UnloadScreen");
    }

    public static void loadScreen2(GameObject _object)
    {
        In(_object, "LoadScreen2");
    }

    public static void unloadScreen2(GameObject _object)
    {
        Out(_object, "UnloadScreen2");
    }

    public static void backgroundBlackFadeIn(GameObject _object)
    {
        In(_object, "BackgroundBlackFadeIn");
    }

    public static void backgroundBlackFadeOut(GameObject _object)
    {
        Out(_object, "BackgroundBlackFadeOut");
    }

    public static void topBarSlideIn(GameObject _object)
    {
        In(_object, "TopBarSlideIn");
    }

    public static void topBarSlideOut(GameObject _object)
    {
        Out(_object, "TopBarSlideOut");
    }

    public static void objectFadeInAlpha(GameObject _object)
    {
        Animate(_object, "FadeIn", 1f);
    }

    public static void objectFadeOutAlpha(GameObject _object)
    {
        Animate(_object, "FadeOut", 0f);
    }

    /// <summary>
    /// The object is switched on first, because an Animator on an inactive object does not run.
    /// </summary>
    static void In(GameObject _object, string _state)
    {
        _object.SetActive(true);
        Animate(_object, _state, 1f);
    }

    static void Out(GameObject _object, string _state)
    {
        Animate(_object, _state, 0f);
        _object.SetActive(false);
    }

    static void Animate(GameObject _object, string _state, float _alpha)
    {
        CanvasGroup canvasGroup = _object.GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.alpha = _alpha;
        }
        Animator animator = _object.GetComponent<Animator>();
        if (animator != null)
        {
            animator.Play(_state);
        }
    }
}
