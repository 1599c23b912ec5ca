/*
 * Shows a panel listing the weapons that unlock at a newly reached level. ShowPanel collects the
 * in-game name of every weapon ability whose levelToUnlock equals that level and stores a
 * callback. With no matches it runs the callback at once and never opens the panel. Closing hides
 * the panel and runs the same callback; CloseButton first asks MainMenuView to check for another
 * level-up. OnEnableSaved fills up to four circle slots with weapon pictures loaded by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewItemsPanel : MonoBehaviour {    

    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public Transform rootCircleTransform;

    }

    private int newLevel;
    private List<string> newItemsNames;
    public Container container;    

    /// <summary>
    /// CloseWindow invokes this directly, so ShowPanel must have set it before the panel closes, or
    /// the call throws.
    /// </summary>
    private Action OnExit;

    public void CloseButton()
    {
        MainMenuView.instance.CheckLevelUp();
        CloseWindow();
    }

    void Start()
    {
        if(!container.CheckMembers())
        {
            Debug.LogError("Not all comps initialized " + this.name);
        }        
    }

    public void ShowPanel(int _newLevel, Action _onExit)
    {
        newLevel = _newLevel;
        newItemsNames = GetNewItemsNames();       
        OnExit = _onExit;

        if (newItemsNames.Count < 1)
        {
            OnExit.Invoke();
            return;
        }

        gameObject.SetActive(true);
    }

    private List<string> GetNewItemsNames()
    {
        var res = new List<string>();

        var absz = MainProcessLogic.instance.weaponAbilitiesSet.weaponAbilities;

        foreach (var abs in absz)
        {
            // Only exact matches count: a weapon unlocking at level 4 is listed for newLevel 4 but
            // not for 5.
            if (newLevel == abs.levelToUnlock)
            {
                res.Add(abs.weaponIngameName);
            }
        }

        return res;
    }

    private void OnEnable()
    {
        // Being the last sibling makes the panel draw above the other children of its parent.
        transform.SetAsLastSibling();
    }

    void OnEnableSaved()
    {
        // The callback does nothing; the response returned by GetResource is used directly below.
        Action <string> OnImageLoaded =delegate (string s) {           
            return;
        };

        for(int i = 0; i < container.rootCircleTransform.childCount; i++)
        {
            container.rootCircleTransform.GetChild(i).gameObject.SetActive(false);
        }
        
        // At most four slots are filled; six new weapons fill slots 0 to 3. The root needs at
        // least that many children, each with an Image on its first child.
        for(int i = 0; i < Mathf.Min(newItemsNames.Count, 4); i++ )
        {
            container.rootCircleTransform.GetChild(i).gameObject.SetActive(true);

            var image_comp = container.rootCircleTransform.GetChild(i).GetChild(0).GetComponent<Image>();
            
            string path_to_sprite_file = newItemsNames[i];

            var res = ResourceManager.instance.GetResource("mainmenu/weaponpictures/" + path_to_sprite_file, 
                OnImageLoaded); 
                
            // Any response other than Ok falls back to the sprite at MiscPictures/errorsprite.
            Sprite spr = res.responseType == ResourceManager.ItemResponse.ResponseType.Ok ? res.data.GetObject() as Sprite : ResourceManager.instance.GetResourceItemAsObject("MiscPictures/errorsprite") as Sprite;
            image_comp.sprite = spr;
        }

        transform.SetAsLastSibling();
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
        OnExit.Invoke();        
    }
}
