/*
 * An aim control whose pointer action sends Aim to MainController, and which swaps its image
 * between two inspector sprites when highlighted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AimController : Controller
{
    readonly string RESOURCEROOTNAME = "gui/controls/aim";

    public Sprite highlightedSprite;
    public Sprite nonHighlightedSprite;

    protected override void Start()
    {
        base.Start();
        DebugLoadImage(RESOURCEROOTNAME);
    }

    protected override void Update()
    {
        base.Update();
    }


    /// <summary>
    /// Left empty, so Start loads nothing from the aim resource path.
    /// </summary>
    protected override void DebugLoadImage(string _resourceName)
    {
        
    }

    protected override void PointerAction(PointerEventData data)
    {
        MainController.instance.ControllerValueChange(MainController.ControllerType.Aim,null);
    }

    /// <summary>
    /// The chosen sprite takes effect through SetEnabled, which assigns normalSprite to the image
    /// after the base call.
    /// </summary>
    public override void SetHighLighted(bool _state)
    {
        if (_state)
        {
            normalSprite = highlightedSprite;
        }
        else
        {
            normalSprite = nonHighlightedSprite;
        }

        SetEnabled(enabledState);
    }

    public override void SetEnabled(bool _state)
    {
        base.SetEnabled(_state);
        cachedImageComponent.sprite = normalSprite;
    }



}
