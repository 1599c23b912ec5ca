using UnityEngine.Events;

/// <summary>
/// The yes/no dialog of a level (replay, back to the map).
/// </summary>
public class InGameGUIModalWindow : AbstractModalWindowOld
{
	private static InGameGUIModalWindow modalPanel;

	/// <summary>
	/// Hides the base Instance and keeps its own static cache, separate from the base class.
	/// </summary>
	public static new InGameGUIModalWindow Instance()
	{
		if (!modalPanel)
		{
			modalPanel = FindObjectOfType(typeof(InGameGUIModalWindow)) as InGameGUIModalWindow;
			if (!modalPanel)
			{
				Debug.Log("No Active modal panel on scene");
			}
		}
		return modalPanel;
	}

	/// <summary>
	/// The question is the localized text of locKey.
	/// </summary>
	public void choice2Buttons(string locKey, UnityAction event1, UnityAction event2)
	{
		question.text = Localization.value(locKey);
		choice2Buttons(event1, event2);
	}
}
