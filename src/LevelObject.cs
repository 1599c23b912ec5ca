/*
 * Shows one level button's state by swapping its Image sprite between enabled, disabled and
 * finished art and toggling its lock and selection overlays.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObject : MonoBehaviour {
	public Color levelColor;
	public Sprite levelEnabledSprite;
	public Sprite levelDisabledSprite;
    public Sprite levelFinishedSprite;
	public GameObject levelSelectedObject;
	public GameObject lockSprite;

	public int levelIndex;
	public bool isEnabled;
    public bool isFinished;

	public void setEnabled(){
		this.GetComponent<Image>().sprite = levelEnabledSprite;
		lockSprite.SetActive(false);
		isEnabled = true;
	}
	
	public void setDisabled(){
		GetComponent<Image>().sprite = levelDisabledSprite;
		lockSprite.SetActive (true);
		isEnabled = false;
	}

    /// <summary>
    /// Marks the level as playable but leaves the lock overlay as it is, so it is normally preceded
    /// by setEnabled.
    /// </summary>
    public void setFinished()
    {
        GetComponent<Image>().sprite = levelFinishedSprite;
        isEnabled = true;
    }


    public void setSelected(){
		levelSelectedObject.SetActive (true);
	}
	
	public void setUnselected(){
		levelSelectedObject.SetActive (false);
	}
	
	public void setAvailability(bool enabled){
		if (enabled){
			setEnabled();
		} else {
			setDisabled();	
		}
	}


}
