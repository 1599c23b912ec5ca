/*
 * A one-button panel that brings itself to the front when enabled. On press it hides and asks
 * MainMenuView to open a loot box.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeBoxPanel : MonoBehaviour {

    [System.Serializable]
    public class Container : AbstractComponentContainer
    {

    }

    public Container container;
    
       
	void Start () {
	}

    private void OnEnable()
    {
        transform.SetAsLastSibling();
    }

    public void Show()
    {        
        this.gameObject.SetActive(true);                
    }    

    public void OnPressButton()
    {
        gameObject.SetActive(false);
        MainMenuView.instance.openLootBoxPressed();        
    }
}
