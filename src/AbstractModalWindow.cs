/*
 * Pauses the game behind a modal panel whose buttons are filled from title-and-action pairs.
 * ShowModalPanel counts the window on ServiceCanvas, saves Time.timeScale and sets it to zero,
 * hides every button and then wires one button per element. Pressing a wired button first calls
 * hideModalPanel, which reverses the count and the time scale and clears all listeners, and then
 * runs that element's action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractModalWindow : MonoBehaviour
{
	public GameObject modalPanelObject;
	public GameObject modalPanelBackground;
	public LocLabel title;
	public Button[] buttons;
	/// <summary>
	/// Time scale in force when the panel opened. hideModalPanel restores it, so a second
	/// ShowModalPanel before hiding would save zero here.
	/// </summary>
	float savedTimeScale;

    public class ButtonElement
    {
        public string title;
        public Action action;
    }

    public static AbstractModalWindow GetInstance(Type _type)
    {
        AbstractModalWindow result = FindObjectOfType(_type) as AbstractModalWindow;
        if (result == null)
        {
            Debug.LogError(String.Format("No objects of type {0} in scene", typeof(AbstractModalWindow).ToString()));
        }
        return result;
    }

    public static void Show(string _title, ButtonElement[] _buttonElements)
    {
        var instance = GetInstance(typeof(AbstractModalWindow));
        instance.ShowModalPanel(_title, _buttonElements);
    }

    protected virtual void ShowModalPanel(string _title, ButtonElement[] _buttonElements, bool ChangeLabels = true)
    {
        ServiceCanvas.instance.activeWindows++;
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0;

        if (ChangeLabels)
        {
            title.key = _title;
            title.languageChanged();
        }

        int buttonsCount = buttons.Length;
        int actionsCount = _buttonElements.Length;

        // Every button is hidden first. With 2 elements and 4 buttons, buttons 2 and 3 stay
        // hidden, and any elements beyond the button count are dropped with a log.
        for(int i=0; i<buttonsCount; i++)
            buttons[i].gameObject.SetActive(false);

        for (int i=0; i<actionsCount; i++)
        {
            if(i>= buttonsCount)
            {
                Debug.Log(String.Format("actions more than buttons count in {0}",name));
                break;
            }
            var targetButton = buttons[i];
            if (ChangeLabels)
                targetButton.GetComponentInChildren<LocLabel>(true).key = _buttonElements[i].title;
            // Copied into a local so that each listener captures its own element's action rather
            // than the loop index.
            var buttonAction = _buttonElements[i].action;

            targetButton.onClick.AddListener(() =>
            {
                hideModalPanel();
                buttonAction();
            });
            targetButton.gameObject.SetActive(true);
        }

        modalPanelBackground.SetActive(true);
        modalPanelObject.SetActive(true);

        var animator = modalPanelObject.GetComponent<Animator>();
        if(null != animator)
        {
            animator.Play("ZoominPanelIn");
        }
    }

    protected virtual void hideModalPanel() {
        ServiceCanvas.instance.activeWindows--;
        modalPanelBackground.SetActive(false);
        var animator = modalPanelObject.GetComponent<Animator>();
        // This is half of the clip-info count divided by the absolute state speed and speed
        // multiplier. For example, a count of 1 at speed 1 and multiplier 1 gives 0.5 seconds, and
        // with no Animator it is zero.
        var time = animator != null ? (animator.GetCurrentAnimatorClipInfo(0).Length / Mathf.Abs(animator.GetCurrentAnimatorStateInfo(0).speed) / Math.Abs(animator.GetCurrentAnimatorStateInfo(0).speedMultiplier))/2 : 0f;
        Time.timeScale = savedTimeScale;
        for (int i=0; i<buttons.Length; i++)
            buttons[i].onClick.RemoveAllListeners();
        // Without an Animator, the panel object is hidden at once.
        if (modalPanelObject.GetComponent<Animator>())
        {
            animator.Play("ZoominPanelOut");
            MainProcessLogic.instance.StartCoroutine(MainProcessLogic.instance.WaitTime(time, delegate ()
            {
                modalPanelBackground.SetActive(false);
                modalPanelObject.SetActive(false);
            }, TimeType.RealTime));
        }
        else
            disablePanel();
	}

	protected virtual void disablePanel() {
		modalPanelObject.SetActive(false);
	}

}
