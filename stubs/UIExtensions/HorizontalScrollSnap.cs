// Stand-in for the Unity UI Extensions plug-in's HorizontalScrollSnap, in the global namespace as the game calls it.
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The pages are the children of this object's transform; page 0 is current at first.
/// OnSelectionPageChangedEvent carries the new page index each time the page changes.
/// </summary>
public class HorizontalScrollSnap : MonoBehaviour
{
    [Serializable]
    public class SelectionPageChangedEvent : UnityEvent<int> { }

    public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();

    private int currentPage;

    public int CurrentScreen()
    {
        return currentPage;
    }

    public void NextScreen()
    {
        GoToScreen(currentPage + 1);
    }

    public void PreviousScreen()
    {
        GoToScreen(currentPage - 1);
    }

    /// <summary>
    /// A page outside 0..children-1 leaves the current page as it is.
    /// </summary>
    public void GoToScreen(int page)
    {
        if (page < 0 || page >= transform.childCount || page == currentPage)
            return;
        currentPage = page;
        OnSelectionPageChangedEvent.Invoke(currentPage);
    }
}
