/*
 * Base class for on-screen buttons and pads. It routes pointer presses to PointerAction, either
 * once on press or repeatedly in FixedUpdate while held, and fades the image toward a transparent
 * tint when disabled. It also holds helpers that map screen positions into rect and canvas space
 * and that turn loaded resources into sprites.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Controller : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private Image _cachedImageComponent = null;

    public Sprite normalSprite;
    public Sprite pressed;
    public bool continiousPress;

    protected Color disabledColor;
    protected Color startColor;

    /// <summary>
    /// Set while a press is held and cleared on release; FixedUpdate repeats the action only while
    /// it is non-null.
    /// </summary>
    private PointerEventData pointerData;

    #region MEngines

    /// <summary>
    /// Fade position from 0 (disabled colour) to 1 (start colour). Update moves it.
    /// </summary>
    protected float activeStatePosition = 1;
    protected bool enabledState = true;

    /// <summary>
    /// Fetches the Image on first use and reuses it afterwards.
    /// </summary>
    protected Image cachedImageComponent
    {
        get
        {
            if (_cachedImageComponent == null)
                _cachedImageComponent = GetComponent<Image>();

            return _cachedImageComponent;
        }
    }

    protected string resourceRootName;

    #endregion

    #region UnityStandartFunctions

    protected virtual void Start()
    {
        // На всех наследованных копируется автоматически
        startColor = cachedImageComponent.color;
        // Same colour as the start colour, but at alpha 0.2.
        disabledColor = new Color(cachedImageComponent.color.r, cachedImageComponent.color.g, cachedImageComponent.color.b, 0.2f);
    }

    void FixedUpdate()
    {
        // Continuous buttons act on every physics step while held and enabled.
        if (pointerData != null && continiousPress && enabledState)
        {
            PointerAction(pointerData);
        }
    }

    #endregion

    #region FunctionsRegion

    public virtual void SetEnabled(bool _state)
    {
        enabledState = _state;
    }

    public virtual void SetActive(bool _state)
    {

    }

    public virtual bool GetEnabled()
    {
        return enabledState;
    }

    protected virtual void PointerAction(PointerEventData data)
    {

    }

    public virtual void OnPointerDown(PointerEventData data)
    {
        // Presses on a disabled control are ignored, and the press is not recorded.
        if (enabledState)
        {
            pointerData = data;
            if (!continiousPress)
            {
                PointerAction(data);
            }
        }
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        pointerData = null;
    }

    public virtual void OnDrag(PointerEventData data)
    {
        
    }

    public virtual void OnBeginDrag(PointerEventData data)
    {
        
    }

    #endregion

    #region Lerp

    protected virtual void Update()
    {
        float direction = enabledState ? 1 : -1;
        // Moves 2 units per second, so a full fade in either direction takes half a second.
        activeStatePosition += Mathf.Sign(direction) * Time.deltaTime * 2;
        activeStatePosition = Mathf.Clamp(activeStatePosition, 0, 1);

        cachedImageComponent.color = Color.Lerp(disabledColor, startColor, activeStatePosition);
    }

    #endregion

    /// <summary>
    /// Maps a screen position to the rect's local size, measured from its bottom-left corner.
    /// Example: a rect that is 200 wide in world space and 100 wide locally maps a point 50 to the
    /// right of its left edge to x = 25.
    /// </summary>
    protected Vector2 GetRelativePosFromScreenPos(RectTransform _rectTransform, Vector2 _pos)
    {
        Vector3[] corners = new Vector3[4];

        // Получение мировых координатов углов ректтрансформа (на вход подается нулевой массив)
        _rectTransform.GetWorldCorners(corners);

        // Вычленяем относительную координату
        Vector2 relativeChildPos = _pos - corners[0].Vector3to2();

        // Получаем мировую ширину и высоту (не ректтранформа, а обертки)
        // Это нужно ттолько чтобы с экранными координатами соотнести
        float parentWidth = (corners[2] - corners[1]).x;
        // Uses the world corners in Unity's order: bottom-left, top-left, top-right, bottom-right.
        float parentHeight = (corners[1] - corners[0]).y;

        // Нормализуем мировые координаты, выставляем по размерам относительно пивота ректтранформа
        Vector2 pTRelativeChildPos = new Vector2(
            (relativeChildPos.x / parentWidth) * _rectTransform.rect.width,
            (relativeChildPos.y / parentHeight) * _rectTransform.rect.height
            );

        return pTRelativeChildPos;
    }

    protected Vector2 ConvertScreenPosToCanvasPos(CanvasScaler canvasScaler, Vector2 _pointerPosition)
    {
        // Example: x = 960 on a 1920-wide screen with a reference width of 1280 gives 640.
        float uiX = _pointerPosition.x / Screen.width * canvasScaler.referenceResolution.x;
        float uiY = _pointerPosition.y / Screen.height * canvasScaler.referenceResolution.y;
        return new Vector2(uiX, uiY);
    }

    public virtual void LoadMySprites(bool _overwrite)
    {
        // Without overwrite, nothing changes; with it, SetEnabled re-applies the current state.
        if (!_overwrite)
            return;

        SetEnabled(enabledState);
    }

    protected Sprite GetSpriteFromResourceResponse(ResourceManager.ItemResponse response)
    {
        Sprite returnSprite;

        // Textures are wrapped in a new sprite with a centred pivot at 100 pixels per unit. Any
        // other data is cast to Sprite and yields null if the cast fails.
        if (response.resourceType == typeof(Texture2D))
        {
            var currentTexture = response.data.GetObject() as Texture2D;
            returnSprite = Sprite.Create(currentTexture, new Rect(0, 0, currentTexture.width, currentTexture.height), new Vector2(0.5f, 0.5f), 100);
        }
        else
        {
            returnSprite = response.data.GetObject() as Sprite;
        }

        return returnSprite;
    }

    protected virtual void DebugLoadImage(string _resourceName)
    {
        // Stores the resource root, then reloads the sprites with overwrite.
        resourceRootName = _resourceName;
        LoadMySprites(true);
    }

    public virtual void SetHighLighted(bool _state)
    {

    }

    public virtual void ChangeIconStyle(string _weaponName)
    {

    }
}
