/*
 * Hide button: it swaps between a normal and a highlighted sprite, shows or hides its image with
 * the enabled state, and sends a Hide request through the base pointer flow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HideController : Controller
{

    private const string RESOURCEROOTNAME = "gui/controls/hide";

    private bool highlightState = false;

    public Sprite highlightedSprite;
    public Sprite nonHighlightedSprite;

    void Start()
    {
        DebugLoadImage(RESOURCEROOTNAME);
        highlightState = false;
        ChangeTexture();
    }

    void OnEnable()
    {
        
    }

    void Update()
    {
        
    }

    public override void SetEnabled(bool _state)
    {
        
        try {
            enabledState = MainController.instance.GetPlayerController().possibleHiding == HideBehaviour.PossibleHiding.Not ? false : _state;
        } catch
        {
            enabledState = _state;
        }
        enabledState = _state;
        Image imageComponent = GetComponent<Image>();
        // Re-applies normalSprite, so ChangeTexture's sprite swap takes effect through this call.
        imageComponent.sprite = normalSprite;

        if (enabledState)
            imageComponent.enabled = true;
        else
            imageComponent.enabled = false;
    }

    protected override void PointerAction(PointerEventData data)
    {
        MainController.instance.ControllerValueChange(MainController.ControllerType.Hide, null);
    }

    public override void SetHighLighted(bool _state)
    {
        highlightState = _state;

        ChangeTexture();
    }

    protected override void DebugLoadImage(string _resourceName)
    {
        base.DebugLoadImage(_resourceName);

        // The highlighted sprite is loaded from the "active" entry under the root, and the sprite
        // current after the base load becomes the non-highlighted one.
        string highlightedPath = RESOURCEROOTNAME + "/active";
        ResourceManager.ItemResponse hightlightedSpriteObj = ResourceManager.instance.GetResource(highlightedPath, null);
        highlightedSprite = GetSpriteFromResourceResponse(hightlightedSpriteObj);

        nonHighlightedSprite = normalSprite;
    }

    private void ChangeTexture()
    {
        // Picks the sprite for the highlight state and re-applies it through SetEnabled without
        // changing the enabled state.
        normalSprite = highlightState ? highlightedSprite : nonHighlightedSprite;

        SetEnabled(enabledState);
    }
}
