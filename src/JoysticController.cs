/*
 * Floating movement joystick. A press moves the joystick body to the touch point, and dragging
 * places the button and computes a position clamped to the unit circle. Update sends that position
 * every frame while it is non-zero, plus one final zero after release. Hiding the body and zeroing
 * the output happen on pointer up, and SetActive also goes through that path.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoysticController : Controller
{
    #region Fields

    bool pointerDown;
    RectTransform joystickBody;
    RectTransform joystickButton;

    RectTransform joystickAfreaRectTransform;

    CanvasScaler canvasScaler;

    Vector2 normalizedJoysticPosition = Vector2.zero;
    /// <summary>
    /// Last position sent; it lets Update send a single zero after release instead of repeating it.
    /// </summary>
    Vector2 lastNormalizedJoysticPosition = Vector2.zero;

    #endregion

    #region UnityStandartFunctions

    void Start()
    {
        InitJoysticBodyTransforms();
        canvasScaler = GameObject.Find("InGameCanvas").GetComponent<CanvasScaler>();
    }

    void Update()
    {
        if (normalizedJoysticPosition.magnitude > 0)
        {
            MainController.instance.ControllerValueChange(MainController.ControllerType.JoysticPosition, normalizedJoysticPosition);
            lastNormalizedJoysticPosition = normalizedJoysticPosition;
        } 
        else if (normalizedJoysticPosition != lastNormalizedJoysticPosition)
        {
            lastNormalizedJoysticPosition = normalizedJoysticPosition;
            MainController.instance.ControllerValueChange(MainController.ControllerType.JoysticPosition, normalizedJoysticPosition);
        }
    }

    void OnEnable()
    {
        try
        {
            // Turns itself off while the player is aiming. Any exception, such as no player yet,
            // is swallowed and leaves it active.
            if (MainProcessLogic.GetPlayer(false).GetComponent<RootCharacterController>().playerAiming)
            {
                gameObject.SetActive(false);
            }
        } catch
        {

        }
    }

    private void InitJoysticBodyTransforms()
    {
        joystickAfreaRectTransform = GetComponent<RectTransform>();

        joystickBody = transform.Find("JoysticBody") as RectTransform;
        // Requires a child "JoysticBody" that itself has a child "JoysticButton".
        joystickButton = joystickBody.Find("JoysticButton") as RectTransform;
    }

    #endregion

    #region Pointers

    public override void OnPointerDown(PointerEventData data)
    {
        TurnJoysticBody(true);
        MoveJoysticBodyToPosition(data);
        pointerDown = true;
    }

    public override void OnPointerUp(PointerEventData data)
    {
        joystickButton.SetPositionOfPivot(new Vector2(0, 0));
        normalizedJoysticPosition = Vector2.zero;
        TurnJoysticBody(false);
        pointerDown = false;
    }

    public void TurnJoysticBody(bool _value)
    {
        joystickBody.gameObject.SetActive(_value);
    }

    public override void OnDrag(PointerEventData data)
    {
        if (!pointerDown)
        {
            // A drag without a registered press starts one first, so the body is moved under the
            // finger.
            OnPointerDown(data);
        }

        // Разница между центром джойстика и точкой, куда тыкяем
        Vector2 relativePos = GetRelativePosFromScreenPos(joystickBody, data.position) - new Vector2(joystickBody.rect.width / 2f, joystickBody.rect.height / 2f);

        // Присваеваем нормализованную дистанцию
        normalizedJoysticPosition = Vector2.ClampMagnitude(new Vector2(relativePos.x / (joystickBody.rect.width / 2f), relativePos.y / (joystickBody.rect.height / 2f)), 1);

        // Пиксельные координаты
        // XY в локальных координатах
        joystickButton.SetPositionOfPivot(new Vector2(normalizedJoysticPosition.x * joystickButton.rect.width, normalizedJoysticPosition.y * joystickButton.rect.height));
    }
    
    // Выставляет джойстик туда, куда тыкнули
    private void MoveJoysticBodyToPosition(PointerEventData _data)
    {
        Vector2 relativeNewPos = GetRelativePosFromScreenPos(joystickAfreaRectTransform, _data.position);

        // Converts from the area's bottom-left corner to an offset from the area's centre.
        Vector2 resultRelativePos = new Vector2(
            relativeNewPos.x - joystickAfreaRectTransform.rect.width / 2f,
            relativeNewPos.y - joystickAfreaRectTransform.rect.height / 2f);
        
        joystickBody.SetPositionOfPivot(resultRelativePos);
    }

    private Vector2 GetRelativePositionFromWorldToLocal(RectTransform _transform)
    {
        Vector3[] corners = new Vector3[4];

        _transform.GetWorldCorners(corners);

        // Returns the rect's bottom-left world corner plus half its local size.
        return corners[0].Vector3to2() + new Vector2(_transform.rect.width / 2f, _transform.rect.height / 2f);
    }

    #endregion

    protected Vector2 ConvertScreenPosToCanvasPos(Vector2 _pointerPosition)
    {
        return ConvertScreenPosToCanvasPos(canvasScaler, _pointerPosition);
    }

    public override void SetActive(bool _state)
    {
        gameObject.SetActive(_state);

        SetEnabled(_state);

        // An object that started inactive has not run Start yet.
        if (joystickBody == null)
            InitJoysticBodyTransforms();
        // Resetting through OnPointerUp zeroes the output and hides the body. That needs the
        // transforms, which is why they are initialized first.
        OnPointerUp(null);
    }

    public override void SetEnabled(bool _state)
    {
        enabledState = _state;
    }
}
