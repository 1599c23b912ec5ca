using UnityEngine;

/// <summary>
/// The level map on the HUD: the minimap stays on screen, the big map opens over it.
/// </summary>
public class IngameMap : MonoBehaviour
{
    public GameObject bigMap;

    public void ShowBigMap(bool _state)
    {
        bigMap.SetActive(_state);
    }
}
