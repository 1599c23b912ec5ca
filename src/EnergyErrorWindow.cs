/*
 * A subclass of the old modal window whose static Instance finds and caches the first
 * MainMenuModalWindow, hiding the inherited Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyErrorWindow : AbstractModalWindowOld {

	private static MainMenuModalWindow modalPanel;
	public static MainMenuModalWindow Instance()
	{
		if (!modalPanel) 
		{
			modalPanel =  FindObjectOfType(typeof(MainMenuModalWindow)) as MainMenuModalWindow;
			if (!modalPanel)
			{
				Debug.Log("No Active modal panel on scene");
			}
		}
		return modalPanel; 
	}
}
