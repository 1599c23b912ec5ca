/*
 * Weapon-change button: it loads its image from its resource root at Start and sends a
 * ChangeWeapon request through the base pointer flow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ChangeWpnController : Controller
{
    private const string RESOURCEROOTNAME = "gui/controls/weaponchange";

    #region UnityFunctions

    protected override void Start()
    {
        DebugLoadImage(RESOURCEROOTNAME);
        base.Start();
    }

    protected override void Update()
    {

        base.Update();
    }

    #endregion

    protected override void PointerAction(PointerEventData data)
    {
        // Reached once per press, or on every physics step when continiousPress is set, through
        // the base class.
        MainController.instance.ControllerValueChange(MainController.ControllerType.ChangeWeapon, null);
    }
}
