/*
 * Represents one weapon card in the market menu. Its stats, prices and category are read live, on
 * each access, from the ability record found by weaponName in MainProcessLogic's weapon ability
 * set. Ammo is read from and written to that weapon's entry in the presenter's game data. Instance
 * fields hold per-card state (bought, availability, whether the new label was seen) and the card's
 * UI references. Clicks tell the market view which weapon is selected before showing details or
 * starting a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class WeaponObject : MonoBehaviour {	  				

	public enum weaponCategory {
		secondary,
		main,
		special,
		throwWeapon,
		laucher,
		melee,
		not_defined
	}

	/// <summary>
	/// Price multiplier for the soft and hard costs. discountCost lowers it to 0.9, so a 1000 soft
	/// cost becomes 900; the ammo cost ignores it.
	/// </summary>
	private float dicountK = 1f;
	public int levelToUnlock {
		get {			
			return MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).levelToUnlock;
			}
	}

	public string weaponBuyTypeString {
		get { 
			return  MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).buyType;
		}
	}

	public string weaponDisplayName {
		get {
			return MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).displayName;			
		}
	}

	public bool bought;
	public bool isAvailable; 
	public bool isTrial;
	public bool wasTested;
	private bool wasWatched;

	public string weaponName;		

	public GameObject childView;
	public GameObject newWeaponLabel;
	public GameObject ammoSprite;
	public GameObject unavailableSprite;

	public Sprite normalBuyButtonTexture;
	public Sprite boughtBuyButtonTexture;
	public Button buyButton;
	public Text buyCost;
	public Image buyType;
	private Sprite boughtTexture;	

    public Text infoWeaponName;
    public Text infoWeaponForce;	
	public Text infoWeaponDamage;
	public Text infoWeaponAccuracy;
	public Text infoWeaponDistance;    
	public Text infoWeaponAmmo;
	public Text infoWeaponAmmoCartridges;

    public MainMenuView view;

    Text unlockLevelLabel;

    public bool canToBuyAmmo
    {
        // True only for a bought, available weapon below its ammo cap: 40 of 60 allows buying, 60
        // of 60 does not.
        get { return (isAvailable && bought && ((ammo < ammoMaxAmount))); }
    }

    public weaponCategory marketCategory
    {
        get
        {            
            try
            {
                // Launchers are grouped with special weapons for the market, and any exception
                // during the lookup returns not_defined instead of propagating.
                var cat = MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).weaponCategory;  

                switch (cat)
                {
                    case weaponCategory.special:
                    case weaponCategory.laucher:
                        return weaponCategory.special;
                    default:
                        return cat;
                }

            }
            catch
            {
                return weaponCategory.not_defined;
            }
        }
    }	

    /// <summary>
    /// All four texture properties return the same icon, looked up by weaponName.
    /// </summary>
    public Sprite normalTexture
    {
        get { return GetIconSprite(); }
    }

    public Sprite highlightedTexture
    {
        get { return GetIconSprite(); }
    }

    public Sprite detailTexture
    {
        get { return GetIconSprite(); }
    }

    public Sprite briefingTexture
    {
        get { return GetIconSprite(); }
    }
      
    	
    public int ammoCostAmount    
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).clipCost) ); }
	}
	
	public int weaponCostSoft
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).softWeaponCost * dicountK) ); }
	}

	public int weaponCostHard
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).hardWeaponCost * dicountK) ); }
	}

	public int ammoMaxAmount
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).maxAmmo)); }
	}
	 
	private int minDamage
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).damageMin) ); }
	}

	private int maxDamage
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).damageMax) ); }
	}

	private int bullits
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).bullits) ); }
	}

    public Weapon.Abilities abilities
    {
        get { return MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName); }
    }

	/// <summary>
	/// The displayed damage is the rounded minimum damage only.
	/// </summary>
	public int damage
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).damageMin) ); }
	}
	
	public int accuracy
	{
		// accuracyNorm becomes a percentage: 0.75 gives 75.
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).accuracyNorm*100f) ); }
	}

	public int distance
	{
		get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).autofireDistance) ); }
	}

    public int distanceAimed
    {
        get { return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).autofireDistanceAimed) ); }
    }

    public bool isDefaultWeapon
    {
        get { return (MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).isDefaultWeapon); }
    }

    public bool isInfiniteAmmo
    {
        get { return (MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).infiniteAmmo); }
    }
	
	public int force
	{
		get { var shot_speed = MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).shotSpeed;
			  // The damage sum divided by 2 is integer division and truncates: min 10 and max 15
			  // give 12, and with 1 bullet and shot speed 2, a is 24.
			  var a = (minDamage + maxDamage) / 2 * bullits * shot_speed;		
			  var b = MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).clipVol;
			  // c averages the two accuracies as a percentage. With clip volume 30, accuracies 0.6
			  // and 0.8, and distances 20 and 25 (d = 22), force is 24 + 30 + 70 + 22 = 146.
			  var c = ((MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).accuracyNorm + MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).accuracyAimed)*100f)/2f;			  
			  var d = (distance + distanceAimed) / 2;		
			  return Mathf.RoundToInt(a + b + c + d);
		}
	}

	public int ammoIncreaseAmount
	{
		get {
			return (Mathf.RoundToInt(MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponName).clipVol));
		}
	}

	public int ammo
	{
		get {	
			// Ammo is stored in the game data under weaponName, not on this component, so the
			// setter writes to the game data.
			return MainMenuView.instance.presenter.getGameData().weapons[weaponName].ammo;
		}

		set {		
			MainMenuView.instance.presenter.getGameData().weapons[weaponName].ammo = value;
		}
	}	   


	void Start() {
		
		Init();		
	}
	void Init(){}


    void    OnEnable() {
        // Needs a descendant named levelOpenLablelWeapon with a Text on it, and view must be
        // assigned before the card is enabled.
        unlockLevelLabel = Extensions.SearchHierarchyForChild(transform, "levelOpenLablelWeapon").gameObject.GetComponent<Text>();
        var playerLevel = view.presenter.getGameData().xp.getCurrentLevel();

        if (this.levelToUnlock > playerLevel)
        {
            string openLevelText = Localization.value("Станет доступно на уровне", string.Empty);     
            string _levelNumber = "\n" + this.levelToUnlock.ToString();
            // The *** placeholder in the localized text becomes a line break followed by the
            // level, so level 5 becomes a newline then 5.
            openLevelText = openLevelText.Replace("***", _levelNumber);

            unlockLevelLabel.text = openLevelText;
            unlockLevelLabel.gameObject.SetActive(true);
        } else
        {
            unlockLevelLabel.gameObject.SetActive(false);
        }       

        childView.GetComponent<Image>().sprite = normalTexture;
    }

	public bool getWasWatched() {

		// An unbought weapon that is hidden from the market counts as watched, whatever the stored
		// flag says.
		if (!abilities.showInMarketScreen) {
			if (!bought) {
				return true;
			}
		}

		return wasWatched;
	}

	public void setWasWatched(bool value) {

		wasWatched = value;
	}
	

	public void weaponSelected()  {	
	}

	public void weaponUnselected()  {
	}

	public void newWeaponLableEnable() {		

		// The label appears only for a weapon that is neither seen nor bought;
		// newWeaponLableDisable hides it and marks the weapon as seen.
		if (!wasWatched)
        {
			if (!bought) {								
				newWeaponLabel.SetActive (true);		
			}
		}
	}

	public void newWeaponLableDisable() {
		
		newWeaponLabel.SetActive(false);
		wasWatched = true;
	}

	public void setWeaponUnavailableView() {
		unavailableSprite.gameObject.SetActive(true);
		buyButton.interactable = false;
	}

	public void setWeaponAvailableView() {
		unavailableSprite.gameObject.SetActive(false);
		if (!wasWatched)
		{			
			// The view is told about a newly available weapon only while it has not been seen.
			view.weaponBecameAvailable(this);
		}
	}

	public void fillWeaponInfo(GameData gameData) {
		
		infoWeaponName.text = weaponDisplayName.ToString();
		// Each line is a localized label followed directly by the number.
		infoWeaponForce.text = GetLocalizedLabel.getLabel("Force") + force;
		infoWeaponDamage.text = GetLocalizedLabel.getLabel("Damage") + damage;
		infoWeaponAccuracy.text = GetLocalizedLabel.getLabel("Accuracy") + accuracy;
		infoWeaponDistance.text = GetLocalizedLabel.getLabel("Distance") + distance;			
		infoWeaponAmmo.text = ammo.ToString();

		// The ammo count and its icon are shown only for bought weapons.
		if (!bought) {
			ammoSprite.SetActive(false);
			infoWeaponAmmo.gameObject.SetActive(false);
		} else {
			ammoSprite.SetActive(true);
			infoWeaponAmmo.gameObject.SetActive(true);
		}
    }
	

	public void discountCost()
	{
		dicountK = 0.9f;		 	 
	}

    private Sprite GetIconSprite()
    {        
        return ResourceManager.instance.GetIconSpriteByMenuName(this.weaponName) ;  
    }
              
    public void      OnClick() {
        view.clickSound();
        view.marketView.weaponSelected(this);
        view.marketView.showDetailsScreen();
    }

    public void      WeaponBuy()
    {
        view.clickSound();
        // Uses the same selection step as OnClick, then starts the soft-currency buy instead of
        // opening the details screen.
        view.marketView.weaponSelected(this);
        view.marketView.buyButtonSoftClicked();
    }
}
