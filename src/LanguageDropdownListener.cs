/*
 * Keeps the main menu's language dropdown and the current language in step: index 0 means "RU",
 * index 1 means "EN", and a user's change is passed to the menu view.
 */
using UnityEngine;

public class LanguageDropdownListener : MonoBehaviour
{


	#region INTERFACE
	public MainMenuView menuView;
	private IMainMenuView view;
	#endregion

	public UnityEngine.UI.Dropdown dropdown;
	public UnityEngine.UI.Text label;

	// Use this for initialization
	void Start () 
	{
		view = menuView;
		// The listener is added before the initial value is set, so setting a different value here
		// fires the handler.
		dropdown.onValueChanged.AddListener(delegate {
			myDropdownValueChangedHandler(dropdown);
		});
		if(Localization.language=="RU")
        {
			dropdown.value=0;
			label.text="Русский";
        }
		else
        {
			dropdown.value=1;
			label.text="English";
		}

	}
	
	void OnDestroy()
	{
		dropdown.onValueChanged.RemoveAllListeners();
	}
	
	/// <summary>
	/// An index other than 0 or 1 passes an empty string to the view.
	/// </summary>
	private void myDropdownValueChangedHandler(UnityEngine.UI.Dropdown target)
	{
		string result = string.Empty;
		if(target.value == 0)
		{
			result = "RU";
		}
		if(target.value == 1)
		{
			result = "EN";
		}
		view.languageChanged(result);
		Debug.Log("selected: " + target.value);
	}

	public void SetDropdownIndex(int index)
	{
		dropdown.value=index;
	}
}
