/*
 * Drives a three-button modal panel with a question text and an optional image. Instance finds the
 * first window of this type in the scene and caches it in a static field. Each choice method
 * clears listeners, binds the caller's actions plus hideModalPanel to the buttons it uses, sets
 * which buttons are shown and interactable, and then calls showModalPanel. This class never
 * changes the time scale.
 */
using UnityEngine;
using UnityEngine.UI;


public class AbstractModalWindowOld: MonoBehaviour 
{
	public Text question; 
	public Image questionImage; 
	public Button button1;
	public Button button2;
	public Button button3;
	public GameObject modalPanelObject;
	public GameObject modalPanelBackground;
	/// <summary>
	/// Cached result of Instance. Unity's bool conversion treats a destroyed object as false, so a
	/// new search runs only when this field is missing or destroyed.
	/// </summary>
	private static AbstractModalWindowOld modalPanel;

    public static AbstractModalWindowOld Instance()
    {
        if (!modalPanel) 
		{
			modalPanel =  FindObjectOfType(typeof(AbstractModalWindowOld)) as AbstractModalWindowOld;
            if (!modalPanel)
            {
                Debug.Log("No Active modal panel on scene");
            }
		}
		return modalPanel; 
    }
    
    public void choice3Buttons(string question, UnityEngine.Events.UnityAction event1, UnityEngine.Events.UnityAction event2, UnityEngine.Events.UnityAction event3) 
	{
		// All three buttons are cleared so that listeners from an earlier call cannot fire again.
		button1.onClick.RemoveAllListeners ();
		button2.onClick.RemoveAllListeners ();
		button3.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button2.onClick.AddListener (event2);
		button3.onClick.AddListener (event3);
		// Added after the caller's action, so UnityEvent runs that action first and hides the
		// panel right after it.
		button1.onClick.AddListener (hideModalPanel);
		button2.onClick.AddListener (hideModalPanel);
		button3.onClick.AddListener (hideModalPanel);
		this.question.text = question;
		
		questionImage.gameObject.SetActive (false);

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (true);
		button3.gameObject.SetActive (true);
		// Only buttons 1 and 2 are reset to interactable. Button 3 keeps whatever state an earlier
		// call gave it.
		button1.interactable = true;
		button2.interactable = true;
		
		showModalPanel();
	}
	
	public void choice3Buttons(UnityEngine.Events.UnityAction event1, UnityEngine.Events.UnityAction event2, UnityEngine.Events.UnityAction event3) 
	{
		button1.onClick.RemoveAllListeners ();
		button2.onClick.RemoveAllListeners ();
		button3.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button2.onClick.AddListener (event2);
		button3.onClick.AddListener (event3);
		button1.onClick.AddListener (hideModalPanel);
		button2.onClick.AddListener (hideModalPanel);
		button3.onClick.AddListener (hideModalPanel);
		
		// Unlike the overload that takes a question, this one checks questionImage for null and
		// leaves the question text as it was.
		if(questionImage!= null)
			questionImage.gameObject.SetActive (false);

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (true);
		button3.gameObject.SetActive (true);
		button1.interactable = true;
		button2.interactable = true;
		
		showModalPanel();
	}

	public void choice3ButtonsCheck(UnityEngine.Events.UnityAction event1, UnityEngine.Events.UnityAction event2, UnityEngine.Events.UnityAction event3, bool isSoftButtonAvailiable, bool isHardButtonAvailiable) 
	{
		button1.onClick.RemoveAllListeners ();
		button2.onClick.RemoveAllListeners ();
		button3.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button2.onClick.AddListener (event2);
		button3.onClick.AddListener (event3);
		button1.onClick.AddListener (hideModalPanel);
		button2.onClick.AddListener (hideModalPanel);
		button3.onClick.AddListener (hideModalPanel);
		
		if(questionImage!= null)
			questionImage.gameObject.SetActive (false);

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (true);
		button3.gameObject.SetActive (true);
		// Buttons 1 and 2 follow the caller's flags. Passing false and true greys out button 1
		// while button 2 stays pressable, and button 3's state is not set here.
		button1.interactable = isSoftButtonAvailiable;
		button2.interactable = isHardButtonAvailiable;

		showModalPanel();
	}
	
	public void choice2Buttons(UnityEngine.Events.UnityAction event1, UnityEngine.Events.UnityAction event2) 
	{
		button1.onClick.RemoveAllListeners ();
		button2.onClick.RemoveAllListeners ();
		// Button 3 is cleared even though it is hidden here, so no earlier action stays bound to
		// it.
		button3.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button2.onClick.AddListener (event2);
		button1.onClick.AddListener (hideModalPanel);
		button2.onClick.AddListener (hideModalPanel);
		
		questionImage.gameObject.SetActive (false);

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (true);
		button3.gameObject.SetActive (false);
		button1.interactable = true;
		button2.interactable = true;
		
		showModalPanel();
	}

	public void choice1Button(UnityEngine.Events.UnityAction event1, Sprite image, string text) 
	{
		// Only button 1 is rebound here. Buttons 2 and 3 are hidden, as the previous call may have
		// shown them.
		button1.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button1.onClick.AddListener (hideModalPanel);
		
		question.text = text;
		questionImage.sprite = image;
		
		// Both the text and the given sprite are shown in this variant.
		questionImage.gameObject.SetActive (true);

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (false);
		button3.gameObject.SetActive (false);
		button1.interactable = true;
		
		showModalPanel();
	}

	public void choice1ButtonSimple(UnityEngine.Events.UnityAction event1) 
	{
		button1.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button1.onClick.AddListener (hideModalPanel);

		questionImage.gameObject.SetActive (false);

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (false);
		button3.gameObject.SetActive (false);
		button1.interactable = true;

		showModalPanel();
	}

	public void choice1ButtonSimpleWithIcon(UnityEngine.Events.UnityAction event1, Sprite sprite) 
	{
		button1.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button1.onClick.AddListener (hideModalPanel);
		
		questionImage.gameObject.SetActive (true);
		questionImage.sprite = sprite;


		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (false);
		button3.gameObject.SetActive (false);
		button1.interactable = true;
		
		showModalPanel();
	}	

	public void choice2ButtonsCheck(UnityEngine.Events.UnityAction event1, UnityEngine.Events.UnityAction event2, bool isSoftButtonAvailiable, bool _needToCloseOnAction=true) 
	{
		button1.onClick.RemoveAllListeners ();
		button2.onClick.RemoveAllListeners ();
		button3.onClick.RemoveAllListeners ();
		button1.onClick.AddListener (event1);
		button2.onClick.AddListener (event2);
		// When _needToCloseOnAction is false, button 1 runs its action and leaves the panel open,
		// while button 2 always closes it.
		if (_needToCloseOnAction)
		{		
			button1.onClick.AddListener(hideModalPanel);
		}
		button2.onClick.AddListener (hideModalPanel);
		

		button1.gameObject.SetActive (true);
		button2.gameObject.SetActive (true);
		button3.gameObject.SetActive (false);
		// questionImage is not touched here, so it keeps the visibility set by the previous call.
		button1.interactable = isSoftButtonAvailiable;
		button2.interactable = true;
		
		showModalPanel();
	}


	/// <summary>
	/// Maps 0, 1 and 2 to the three buttons. Any other index, such as 3 or -1, falls back to button
	/// 1.
	/// </summary>
	public Button GetButton(int index)
	{
		switch(index)
		{
		case 0:
				return button1;
				
		case 1:
				 return button2;
		
		case 2:
				return button3;
		}
		
		return button1;
	}
	
	protected virtual void showModalPanel() {
		modalPanelBackground.SetActive(true);
		modalPanelObject.SetActive(true);
		if (modalPanelObject.GetComponent<Animator>())
		{
			UIAnimations.objectFadeIn(modalPanelObject);
		}
		
	}

	/// <summary>
	/// disablePanel, which subclasses may override, runs before the fade-out is started.
	/// </summary>
	protected virtual void hideModalPanel() {
		modalPanelBackground.SetActive(false);
		
		disablePanel();
		
		if (modalPanelObject.GetComponent<Animator>())
		{
			UIAnimations.objectFadeOut(modalPanelObject);
		}
	}

	/// <summary>
	/// Overridable hook for hiding the panel object. The base version deactivates it at once.
	/// </summary>
	protected virtual void disablePanel() {

		modalPanelObject.SetActive(false);
	}

}
