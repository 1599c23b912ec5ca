/*
 * Reload button control: a press sends a reload request through MainController. MainController in
 * turn feeds it the current weapon's rounds, shown either as a current/total text or as an
 * infinity icon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ReloadController: Controller {
    private const string RESOURCEROOTNAME = "gui/controls/reload";
    private const string ICON_RESOURCEROOTNAME = "gui/controls/weaponIcons/";
    [System.Serializable]
    public class Container {
        public Text roundsTextComp;
        public Image infinityIcon;
    }

    public Container componentContainer = new Container();
    // Use this for initialization
    override protected void Start () {
        // Loads the button image from the resource path before the base Controller start-up runs.
        DebugLoadImage(RESOURCEROOTNAME);
        base.Start();
    }
	
	// Update is called once per frame
    override protected void Update () {
        base.Update();
	}

    public override void OnPointerDown(PointerEventData data)
    {
        MainController.instance.ControllerValueChange(MainController.ControllerType.ReloadWeapon, null);
    }

    public void DisplayRounds(int _current, int _max)
    {
        componentContainer.roundsTextComp.text = _current.ToString() + "/" + _max.ToString();
        // A total below -100 marks infinite ammo. MainController passes -200 for infinite weapons,
        // which hides the text and shows the icon; the text is still written first.
        if (_max<-100)
        {
            componentContainer.roundsTextComp.gameObject.SetActive(false);
            componentContainer.infinityIcon.enabled = true;
        }
        else
        {
            componentContainer.roundsTextComp.gameObject.SetActive(true);
            componentContainer.infinityIcon.enabled = false;
        }
    }

    public override void ChangeIconStyle(string _weaponName)
    {
        // Looks up the WeaponIcon child on each call and resizes the image to the sprite's native
        // size.
        Image iconImage = transform.Find("WeaponIcon").GetComponent<Image>(); ;
        Sprite spriteIcon = ResourceManager.instance.GetIconSpriteByMenuName(_weaponName);
        iconImage.sprite = spriteIcon;
        iconImage.SetNativeSize();
    }

    public void ShowRounds(bool _state)
    {
        transform.Find("Text").GetComponent<Text>().enabled = _state;
    }
}
