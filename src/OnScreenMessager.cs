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
        Find<FlyHUDMessageDispatcher>(dispatcher => dispatcher.Message(_msg, _color));
    }

    /// <summary>
    /// Stays on the screen until CloseStaticMessage or ClearAll.
    /// </summary>
    public static void StaticMessage(string _msg, Color _color)
    {
        Find<PopUpMessage>(popUp => popUp.StartShow(_msg, _color));
    }

    public static void CloseStaticMessage()
    {
        Find<PopUpMessage>(popUp => popUp.Close());
    }

    /// <summary>
    /// With pause the game stops until OK is pressed.
    /// </summary>
    public static void InfoMessage(string _msg, bool _pause)
    {
        Find<InfoMessageBox>(box => box.Message(_msg, _pause));
    }

    /// <summary>
    /// _onOk runs when OK is pressed.
    /// </summary>
    public static void InfoMessage(string _msg, Action _onOk)
    {
        Find<InfoMessageBox>(box => box.Message(_msg, _onOk));
    }

    public static void DialogueMessage(string _msg, bool _pause)
    {
        Find<TalkingMessageBox>(box => box.Message(_msg, _pause));
    }

    /// <summary>
    /// Closes the info and dialogue boxes that are shown.
    /// </summary>
    public static void CloseMessageBox()
    {
        Find<InfoMessageBox>(Close);
        Find<TalkingMessageBox>(Close);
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
        if (_box.gameObject.activeSelf)
        {
            _box.Close();
            _box.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hands the scene's T to _use. Inactive objects are found too: the boxes are switched off
    /// while nothing is shown.
    /// </summary>
    static void Find<T>(Action<T> _use) where T : MonoBehaviour
    {
        T found = UnityEngine.Object.FindObjectOfType<T>(true);
        if (found == null)
        {
            Debug.Log("No " + typeof(T).Name + " on scene");
            return;
        }
        _use(found);
    }
}
