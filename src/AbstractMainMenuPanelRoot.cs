/*
 * Base for main-menu panels: showing activates the panel and brings it to the front, hiding
 * deactivates it.
 */
using UnityEngine;

public abstract class AbstractMainMenuPanelRoot : MonoBehaviour 
{
	public virtual void Show()
	{
		gameObject.SetActive(true);

        // Last sibling is drawn on top of the others under the same UI parent.
        transform.SetAsLastSibling();
	}

	public virtual void Hide()
	{
        gameObject.SetActive(false);
	}

    public virtual void CloseEvent()
    {
        
    }
}
