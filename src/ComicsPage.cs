/*
 * Runs one comic page. It steps a dialogue label through localized keys and switches its animated
 * layers on or off as the controller asks. At either end of the dialogue it asks the controller to
 * scroll to the adjacent page. currentLine indexes keys and is reset to 0 whenever the page
 * appears. The language is read once in Start and used for every lookup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComicsPage : MonoBehaviour {
    private string language;

    public GameObject[] animatedLayers;
    public string[] keys;
    public Text dialogLabel;
    private int currentLine;

    private bool bClickLayersPressed;

    public bool bResetClickLayersOnAppear;
    public GameObject[] clickAnimatedObjects;

    public PageAnimationController controller;

    public void notifyPageAppear()
    {
        showFirstLine();
    }

	// Use this for initialization
	public void Start () {
        language = Localization.language;
	}
	
	/// <summary>
	/// Called every frame for the visible page. When bResetClickLayersOnAppear is set, layers that
	/// are also click layers stay off until the page is clicked; after the first click every layer
	/// is switched on.
	/// </summary>
	public void animate()
    {
        for (int i = 0; i < animatedLayers.Length; i++)
        {
            if (!contains(clickAnimatedObjects, animatedLayers[i]) || !bResetClickLayersOnAppear)
            {
                if (animatedLayers[i] != null)
                {
                    animatedLayers[i].SetActive(true);
                }
            }
            if (bClickLayersPressed && animatedLayers[i] != null)
            {
                animatedLayers[i].SetActive(true);
            }
        }
    }

    public void disable()
    {
        for (int i=0;i<animatedLayers.Length;i++)
        {
            if (animatedLayers[i]!=null)
            {
                animatedLayers[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Click layers are activated only on the first click, while every click advances the dialogue.
    /// </summary>
    public void pageClicked()
    {
        if (!bClickLayersPressed)
        {
            for (int i = 0; i < clickAnimatedObjects.Length; i++)
            {
                clickAnimatedObjects[i].SetActive(true);
            }
            bClickLayersPressed = true;
        }

        showNextLine();
    }

    public int getCurrentLine()
    {
        return currentLine;
    }

    public int getLinesAmount()
    {
        return keys.Length;
    }

    public void showCurrentLine()
    {
        setLabelText(currentLine);

    }

    public void showFirstLine()
    {
        currentLine = 0;
        setLabelText(currentLine);
    }

    public bool showPrevLine()
    {
        if (currentLine > 0)
        {
            currentLine--;
            setLabelText(currentLine);
            showCurrentLine();
            return true;
        } else
        {
            controller.previousPage();
            return true;
        }
    }

    public bool showNextLine()
    {
        if (currentLine + 1 <= keys.Length-1)
        {
            currentLine++;
            setLabelText(currentLine);
            showCurrentLine();
            return true;
        } else
        {
            controller.nextPage();
            return true;
        }
    }

    private void clearLabelText()
    {
        dialogLabel.text = "";
    }

    private void setLabelText(int index)
    {
        // An out-of-range index, including any index when keys is empty, leaves the old text in
        // place, but the label is still toggled below.
        if (index >=0 && index<= keys.Length-1)
        {
            dialogLabel.text = Localization.value(keys[index], language);
        }
        //Force line to refresh;
        dialogLabel.gameObject.SetActive(false);
        dialogLabel.gameObject.SetActive(true);
    }

    private bool contains(GameObject[] array, GameObject containedObject)
    {
        for (int i=0;i<array.Length;i++)
        {
            if (array[i] == containedObject)
            {
                return true;
            }
        }
        return false;
    }
}
