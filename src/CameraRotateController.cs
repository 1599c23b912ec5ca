/*
 * Turns drags on a screen area into camera rotation. Movement is sent each drag event as a delta
 * normalized by screen size, and only for the pointer that started the press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotateController : Controller
{
    Vector2 startPos;

    bool pointerDown;

    int touchID;

    public override void OnDrag(PointerEventData data)
    {
        // Чтобы при зуме можно было тыкнуть экран и прокрутить

        if (!pointerDown)
        {
            // A drag that began without a registered press, for example while zoomed, is adopted
            // as a new press here.
            OnPointerDown(data);
        }

        // Only the tracked pointer rotates the camera, so a second finger on the same area is
        // ignored.
        if (data.pointerId != touchID)
            return;

        float x = Screen.width;
        float y = Screen.height;
        
        Vector2 deltaPos = (data.position - startPos);
        // Example: moving 192 pixels on a 1920-wide screen gives an x delta of 0.1.
        deltaPos = new Vector2(deltaPos.x / x, deltaPos.y / y);

        

        MainController.instance.ControllerValueChange(MainController.ControllerType.CameraRotation, deltaPos);

        // Resets the origin so the next event sends only the new movement.
        startPos = data.position;
    }

    public override void OnPointerDown(PointerEventData data)
    {
        startPos = data.position;
        pointerDown = true;
        touchID = data.pointerId;
    }

    public override void OnPointerUp(PointerEventData data)
    {
        pointerDown = false;
    }
}
