/*
 * Drives a comic made of ComicsPage children shown in a horizontal scroll snap. Each frame it
 * reads the current screen from hScroll and tells a newly shown page to restart its dialogue. It
 * enables that page's animators and layers and disables all others. On the last line of the last
 * page it swaps the next button for the play button. Pages, backgrounds and foregrounds are
 * matched by index, so both animator arrays need at least as many entries as there are pages.
 */
using UnityEngine;
using System.Collections;

public class PageAnimationController : MonoBehaviour {

    private ComicsPage[] pages;

    public Animator[] backgrounds;
    public Animator[] foregrounds;
    public HorizontalScrollSnap hScroll;

    private int currentScreenIndex;

    private bool bFirstNotify = true;

    //Temporaly solution, related to metric fixes
    private bool isMetricActionPerformed;
    private bool isComicsSkipped;
    public HorizontalScrollSnap horizontalScroll;
    public GameObject nextButton;
    public GameObject playButton;

    // Use this for initialization
    void Start () {
        pages = this.gameObject.GetComponentsInChildren<ComicsPage>();
	}

    /// <summary>
    /// Yields until the end of one frame, then sets isComicsSkipped and ends; it ends at once if
    /// the flag is already set.
    /// </summary>
    public IEnumerator comicsSkipped()
    {
        while (!isComicsSkipped)
        {
            yield return new WaitForEndOfFrame();
            isComicsSkipped = true;
        }
    }

    public void nextButtonClicked()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (i == hScroll.CurrentScreen())
            {
                pages[i].showNextLine();
            }
        }
    }

    public void prevButtonClicked()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (i == hScroll.CurrentScreen())
            {
                pages[i].showPrevLine();
            }
        }
    }

    public void nextPage()
    {
        horizontalScroll.NextScreen();
    }

    public void previousPage()
    {
        horizontalScroll.PreviousScreen();
    }

    // Update is called once per frame
    void Update () {

        // The first frame notifies the starting page explicitly, because currentScreenIndex is set
        // to the current screen here and the change check below would not fire for it.
        if (bFirstNotify==true)
        {
            bFirstNotify = false;
            currentScreenIndex = hScroll.CurrentScreen();
            pages[currentScreenIndex].notifyPageAppear();
        }

        for (int i = 0; i < pages.Length; i++)
        {
            if (i == hScroll.CurrentScreen())
            {
                if (i != currentScreenIndex)
                {
                    //Temporaly solution, related to metric fixes
                    isMetricActionPerformed = false;
                    pages[i].notifyPageAppear();
                    currentScreenIndex = i;
                }
                if (backgrounds[i] != null) { 
                    backgrounds[i].enabled = true;
                }
                if (foregrounds[i] != null)
                {
                    foregrounds[i].enabled = true;
                }
                pages[i].animate();
            }
            else
            {
                if (backgrounds[i] != null)
                {
                    backgrounds[i].enabled = false;
                }
                if (foregrounds[i] != null)
                {
                    foregrounds[i].enabled = false;
                }
                pages[i].disable();
            }
        }

        if (currentScreenIndex == pages.Length-1)
        {
            if (pages[currentScreenIndex].getCurrentLine() == pages[currentScreenIndex].getLinesAmount()-1)
            {
                nextButton.SetActive(false);
                playButton.SetActive(true);
            } else
            {
                nextButton.SetActive(true);
                playButton.SetActive(false);
            }
        } else
        {
            nextButton.SetActive(true);
            playButton.SetActive(false);
        }

	}
}
