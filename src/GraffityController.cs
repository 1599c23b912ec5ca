/*
 * Graffiti button: it loads its image from its resource root and sends a PaintGraffity request on
 * press when enabled. SetEnabled shows or hides the image and its raycast target, and
 * DisplayRounds writes a number into the child text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class GraffityController : Controller
{
    private const string RESOURCEROOTNAME = "gui/controls/throw";

    #region UnityFunctions

    protected override void Start()
    {
        DebugLoadImage(RESOURCEROOTNAME);

        base.Start();
    }

    protected void Update()
    {

    }

    #endregion

    public override void SetEnabled(bool _state)
    {
        // Toggles visibility and input hits only; enabledState, which OnPointerDown checks, keeps
        // its current value.
        Image imageComponent = GetComponent<Image>();

        imageComponent.raycastTarget = _state;

        imageComponent.enabled = _state;
    }

    public override void OnPointerDown(PointerEventData data)
    {
        if (enabledState)
            MainController.instance.ControllerValueChange(MainController.ControllerType.PaintGraffity, null);
    }

    // Отображение
    public void DisplayRounds(int _current, int _max)
    {
        // Requires a child named "Text" with a Text component; the displayed value is the sum of
        // both arguments.
        transform.Find("Text").GetComponent<Text>().text = (_current + _max).ToString();
    }
}
