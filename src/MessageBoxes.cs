using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#region MessageBoxes

/// <summary>
/// Абстрактный класс для всплывающих окошек.
/// </summary>
public abstract class MessageBox : MonoBehaviour
{
    protected bool isBusy;
    public Button okButton;
    protected bool turnRayCast = true;

    public virtual void OnEnable()
    {
        isBusy = false;
        Animator an = GetComponent<Animator>();
        if (an != null)
        {
            an.StopPlayback();
            an.Play("ZoominPanelIn");
        }
        if (turnRayCast)
        {
            // activeWindows counts the open boxes that block input; every increment here is
            // matched by a decrement in OnDisable under the same flag.
            ServiceCanvas.instance.activeWindows++;
        }
    }

    public virtual void OnDisable()
    {
        if (turnRayCast)
        {
            ServiceCanvas.instance.activeWindows--;
        }
    }

    public virtual void Close()
    {
        // isBusy stops the close animation from being started twice; OnEnable clears it.
        if (isBusy) return;
        isBusy = true;
        Animator an = GetComponent<Animator>();
        if (an != null)
        {
            an.Play("ZoominPanelOut");
        }
    }

    /// <summary>
    /// Симуляция нажатия на кнопку "ОК" в окошке
    /// </summary>
    protected void OperateOkButton()
    {
        if (okButton != null)
        {
            okButton.onClick.Invoke();
        }
    }
}

/// <summary>
/// Информационное окошко. Сообщает текст и ждёт нажатия на кнопку "ОК"
/// </summary>
public class InfoMessageBox : MessageBox, IPointerClickHandler
{
    [Serializable]
    public class Container
    {
        public Text text;
        public GameObject OkButton;
    }

    public Container container;

    /// <summary>
    /// Выводит сообщение. 
    /// </summary>
    /// <param name="_msg">Текст сообщения</param>
    /// <param name="pause">
    /// Ставить ли игру на паузу после вывода. При true в режиме видна кнопка "ОК" и ожидает
    /// нажатия на кнопку для закрытия.
    /// При false кнопка "ОК" скрыта
    /// </param>
    /// <returns>Ссылка на объект</returns>
    public GameObject Message(string _msg, bool pause = false)
    {
        // Turning the box off first makes OnEnable run again: the animation restarts and the
        // window counter is balanced.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }

        actionOnOk = null;

        if (!pause)
        {
            container.OkButton.SetActive(false);
            // A box with no pause does not count as a blocking window and has no OK button, so
            // clicking it does nothing.
            turnRayCast = false;
            okButton = null;
        }
        else
        {
            container.OkButton.SetActive(true);
            okButton = container.OkButton.GetComponent<Button>();
            Time.timeScale = 0;
            turnRayCast = true;
        }

        gameObject.SetActive(true);
        container.text.text = _msg;

        return gameObject;
    }

    private Action actionOnOk;

    /// <summary>
    /// Выводит сообщение и осуществляет вызов переданного делегата при нажатии на кнопку "ОК"
    /// </summary>
    /// <param name="_msg">Сообщение</param>
    /// <param name="_action">Делегат, вызываемый при нажатии на кнопку "ОК"</param>
    /// <returns>Ссылку на объект</returns>
    public GameObject Message(string _msg, Action _action)
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }

        turnRayCast = true;
        // Here timeScale is not changed on open, and Close runs the callback instead of resetting
        // timeScale.
        actionOnOk = _action;
        container.OkButton.SetActive(true);
        okButton = container.OkButton.GetComponent<Button>();
        container.text.text = _msg;
        gameObject.SetActive(true);
        return gameObject;
    }

    public override void Close()
    {
        base.Close();
        if (actionOnOk == null)
        {
            Time.timeScale = 1;
        }
        else
        {
            // The callback is cleared before it is called, so it runs once even if it reopens this
            // box.
            Action action = actionOnOk;
            actionOnOk = null;
            action();
        }
    }

    public void OnPointerClick(PointerEventData _data)
    {
        OperateOkButton();
    }
}

/// <summary>
/// Окошко с сообщением. Имеет видимое поле с отображением сообщения и ждёт нажатия оп кнопу "ОК"
/// </summary>
public class TalkingMessageBox : MessageBox, IPointerClickHandler
{
    [Serializable]
    public class Container
    {
        public Text text;
    }

    public Container container;

    /// <summary>
    /// Показывает текст сообщения
    /// </summary>
    /// <param name="_msg">Текст сообщения</param>
    /// <param name="_isPause">Поставить игру на паузу?</param>
    public void Message(string _msg, bool _isPause = true)
    {
        gameObject.SetActive(true);
        container.text.text = _msg;

        if (_isPause)
        {
            Time.timeScale = 0;
        }
    }

    public override void Close()
    {
        base.Close();

        // Time always resumes on close, even if the box was opened without pausing.
        Time.timeScale = 1;
    }

    public void OnPointerClick(PointerEventData _data)
    {
        OperateOkButton();
    }
}

#endregion
