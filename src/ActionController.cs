/*
 * Turns touches on an on-screen control into two inputs for MainController: each drag step sends
 * the pointer's movement as CameraRotation, and while the control is held and enabled every
 * LateUpdate sends ShootWeapon. Press, drag and release only update startPos, pointerDown and
 * touchID, and the shooting runs from LateUpdate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ActionController : Controller {

    private PointerEventData pointerData;
	protected override void Start () {
        DebugLoadImage(RESOURCEROOTNAME);
        base.Start();
	}

    readonly string RESOURCEROOTNAME = "gui/controls/action";

    

    Vector2 startPos;
    bool pointerDown;
    int touchID;

    /// <summary>
    /// A drag without a prior press counts as one, and drags from any pointer other than the one
    /// that pressed are ignored.
    /// </summary>
    public override void OnDrag(PointerEventData data)
    {
        if (!pointerDown)
        {
            OnPointerDown(data);
        }

        if (data.pointerId != touchID)
            return;

        var w = Screen.width;
        var h = Screen.height;


        var _diff = data.position - startPos;

        // The offset is divided by screen size, so 96 px right on a 1920-wide screen gives x =
        // 0.05. startPos then moves to the current point, so each event sends only the step since
        // the last one.
        _diff = new Vector2(_diff.x / w, _diff.y / h);

        MainController.instance.ControllerValueChange(MainController.ControllerType.CameraRotation, _diff);

        startPos = data.position;
    }

    void OnEnable(){
        OnPointerUp(null);
    }

    void OnDisable(){
        OnPointerUp(null);
    }

    protected override void Update()
    {
        base.Update();
    }

    void LateUpdate()
    {
        if (pointerDown)  {
            if (enabledState)
            {
                PointerAction(pointerData);
            }
        }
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

    protected override void PointerAction(PointerEventData data)
    {
        MainController.instance.ControllerValueChange(MainController.ControllerType.ShootWeapon, null);           
    }

    void OnSceneLoaded(Scene _scene,LoadSceneMode _mode)
    {
        pointerDown = false;
    }

    public override void SetEnabled(bool _state)
    {
        enabledState = _state;
    }
}
