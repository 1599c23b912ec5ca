using System;
using UnityEngine;

/// <summary>
/// Puts messages on the screen through the scene's display objects: flying HUD messages
/// (FlyHUDMessageDispatcher), one static message (PopUpMessage), an info box with an OK button
/// (InfoMessageBox) and a dialogue box (TalkingMessageBox). A display missing from the scene is
/// logged and the message dropped.
/// </summary>
public static class OnScreenMessager
{
    public static void PopupMessage(string _msg, Color _color)
    {
        FlyHUDMessageDispatcher dispatcher = Find<FlyHUDMessageDispatcher>();
        if (dispatcher != null)
        {
            dispatcher.Message(_msg, _color);
        }
    }

    /// <summary>
    /// Stays on the screen until CloseStaticMessage or ClearAll.
    /// </summary>
    public static void StaticMessage(string _msg, Color _color)
    {
        PopUpMessage popUp = Find<PopUpMessage>();
        if (popUp != null)
        {
            popUp.StartShow(_msg, _color);
        }
    }

    public static void CloseStaticMessage()
    {
        PopUpMessage popUp = Find<PopUpMessage>();
        if (popUp != null)
        {
            popUp.Close();
        }
    }

    /// <summary>
    /// With pause the game stops until OK is pressed.
    /// </summary>
    public static void InfoMessage(string _msg, bool _pause)
    {
        InfoMessageBox box = Find<InfoMessageBox>();
        if (box != null)
        {
            box.Message(_msg, _pause);
        }
    }

    /// <summary>
    /// _onOk runs when OK is pressed.
    /// </summary>
    public static void InfoMessage(string _msg, Action _onOk)
    {
        InfoMessageBox box = Find<InfoMessageBox>();
        if (box != null)
        {
            box.Message(_msg, _onOk);
        }
    }

    public static void DialogueMessage(string _msg, bool _pause)
    {
        TalkingMessageBox box = Find<TalkingMessageBox>();
        if (box != null)
        {
            box.Message(_msg, _pause);
        }
    }

    /// <summary>
    /// Closes the info and dialogue boxes that are shown.
    /// </summary>
    public static void CloseMessageBox()
    {
        Close(Find<InfoMessageBox>());
        Close(Find<TalkingMessageBox>());
    }

    /// <summary>
    /// Closes them after _delay seconds of real time.
    /// </summary>
    public static void CloseMessageBox(float _delay)
    {
        MainProcessLogic.instance.WaitTimeSimple(_delay, () => CloseMessageBox(), TimeType.RealTime);
    }

    /// <summary>
    /// Hides every flying and static message at once and closes the boxes.
    /// </summary>
    public static void ClearAll()
    {
        foreach (FlyMessage message in UnityEngine.Object.FindObjectsOfType<FlyMessage>())
        {
            message.ForceHide();
        }
        CloseMessageBox();
    }

    static void Close(MessageBox _box)
    {
        if (_box == null || !_box.gameObject.activeSelf)
        {
            return;
        }
        _box.Close();
        _box.gameObject.SetActive(false);
    }

    /// <summary>
    /// Inactive objects are found too: the boxes are switched off while nothing is shown.
    /// </summary>
    static T Find<T>() where T : MonoBehaviour
    {
        T found = UnityEngine.Object.FindObjectOfType<T>(true);
        if (found == null)
        {
            Debug.Log("No " + typeof(T).Name + " on scene");
        }
        return found;
    }
}
