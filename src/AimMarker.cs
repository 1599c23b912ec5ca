using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The crosshair on the HUD. AutoFire sets it every frame: normal with no foe in sight, far when a
/// foe is beyond the auto-fire distance, active while auto-fire shoots.
/// </summary>
public class AimMarker : MonoBehaviour
{
    public enum MarkerType
    {
        normal,
        far,
        active
    }

    private static AimMarker instance;

    public Color normalColor = Color.white;
    public Color farColor = Color.yellow;
    public Color activeColor = Color.red;

    private MarkerType currentType = MarkerType.normal;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Does nothing while no marker is in the scene.
    /// </summary>
    public static void SetMarker(MarkerType _type)
    {
        if (instance == null || instance.currentType == _type)
        {
            return;
        }
        instance.currentType = _type;
        Color color = instance.normalColor;
        switch (_type)
        {
            case MarkerType.far: color = instance.farColor; break;
            case MarkerType.active: color = instance.activeColor; break;
        }
        instance.GetComponent<Image>().color = color;
    }
}
