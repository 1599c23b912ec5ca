/*
 * Grenade throw button: a press forwards a throw request to MainController only while the control
 * is enabled, and the label shows the grenade count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ThrowController : Controller {

    private const string RESOURCEROOTNAME = "gui/controls/throw";


    // Use this for initialization
    override protected void Start() {
        DebugLoadImage(RESOURCEROOTNAME);
        base.Start();
    }

    // Update is called once per frame
    override protected void Update () {
        base.Update();
	}

    public override void OnPointerDown(PointerEventData data)
    {
        if (enabledState) MainController.instance.ControllerValueChange(MainController.ControllerType.ThrowGrenade, null);
    }

    public void DisplayRounds(int _current, int _max)
    {
        // Shows one total rather than a pair; for example, 2 loaded plus 3 carried displays 5.
        transform.Find("Text").GetComponent<Text>().text = (_current+_max).ToString();
    }
}
