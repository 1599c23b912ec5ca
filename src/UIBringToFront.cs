using UnityEngine;

/// <summary>
/// Added to a UI object to draw it over its siblings (the tutorial's blockers), so it alone can be
/// tapped.
/// </summary>
public class UIBringToFront : MonoBehaviour
{
    void OnEnable()
    {
        transform.SetAsLastSibling();
    }
}
