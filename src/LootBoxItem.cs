/*
 * One clickable loot box. It shakes periodically while closed and, on opening, swaps to a child
 * image showing the reward. Opening also grants the reward through the main menu presenter and
 * saves the result. The controller sets its reward type, count and shake settings, then calls init
 * and setClosedView. A click forwards to the controller, which calls setOpenedView. Shaking
 * alternates a lootItemShake run with a pause counted in Update until the box is opened.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LootBoxItem : MonoBehaviour 
{
	public float shakeIntensity;
	public float shakeTime;
	public float shakeRange;
	public float shakePause;

	float shakePauseTimer;


    public Text lootLabel;

	public GameObject openParticle;

    float elapsed;

    Quaternion originalRotation;

    /// <summary>
    /// A negative value means "pick a random amount" in AddLoot. Any other value is granted as is.
    /// </summary>
    public int estimatedCount = -1;

	public GameObject openedFogFX;
	public GameObject packClosedFX;

	bool shaked;

	LootBoxController controller;


    public bool isOpened;

    Image childImage;
    Image meImage;

	public LootBoxTypes.RewardType rewardType;

    void OnEnable()
    {
        meImage = GetComponent<Image>();

        // Requires a child named "child" with an Image. It shows the reward sprite once opened.
        childImage = transform.Find("child").GetComponent<Image>();

        meImage.enabled = true;

        // Own image shows the closed box. The child stays hidden until setOpenedView.
        childImage.enabled = false;
    }

    void OnDisable()
    {

        meImage.enabled = true;

        childImage.enabled = false;
    }

	public void setAnimation(RuntimeAnimatorController anim)
    {
		GetComponent<Animator>().runtimeAnimatorController = anim;
	}

	public void init(LootBoxController controller)
    {
        this.controller = controller;

		// Adds a listener on each call, and the controller calls this every time it generates
		// boxes.
		GetComponent<Button>().onClick.AddListener(onClicked);
	}

	void onClicked()
    {
		 controller.lootBoxPressed(this);
	}
		
	public void setClosedView(Sprite sprite)
    {
		packClosedFX.SetActive(true);

		openedFogFX.SetActive(false);

		GetComponent<Image>().sprite = sprite;

		// Saved so setOpenedView can undo any tilt left by the shake.
		originalRotation = transform.rotation;
		// First shake starts after one second.
		Invoke("startShake",1);

		openParticle.SetActive(false);

        lootLabel.gameObject.SetActive(false);
	}

    public void setOpenedView(Sprite sprite)
    {
		packClosedFX.SetActive(false);

		openedFogFX.SetActive(true);

        openParticle.SetActive(true); 

        // Stopping by name works because every shake coroutine here is started with the string
        // name.
        StopCoroutine("lootItemShake");

        transform.rotation = originalRotation;

        meImage.enabled = false;

        childImage.enabled = true;

        childImage.sprite = sprite;

        lootLabel.gameObject.SetActive(true);

		// The reward type name doubles as the localization key.
		lootLabel.text = Localization.value(rewardType.ToString());

        // Granting happens on opening. The controller's isOpened guard keeps it to once per box.
        AddLoot();
    }

    void AddLoot()
    {
		IMainMenuPresenter presenter = MainMenuView.instance.presenter;
		          
            switch (rewardType)
            {
                case LootBoxTypes.RewardType.energy:
                {
                    // Energy is always 5, whatever estimatedCount holds.
                    presenter.addEnergy(5);
			        break;
                }

                case LootBoxTypes.RewardType.softmoney:
                {
                    // Random amounts are equally likely picks from the listed values, such as
                    // 1500, 3000 or 4500 soft money.
                    int _count = estimatedCount < 0 ? TakeRandomValue(new int[]{1500,3000,4500}) :estimatedCount;

                   presenter.AddSoftMoney(_count);
                    break;
                }

                case LootBoxTypes.RewardType.hardmoney:
                {
                    int _count = estimatedCount < 0 ? TakeRandomValue(new int[]{3,5,7}) :estimatedCount;

                   presenter.AddHardMoney(_count);
                    break;
                }

                case LootBoxTypes.RewardType.grenades:
                {
                    int _incr = estimatedCount < 0 ? TakeRandomValue(new int[]{3,5}) :estimatedCount;
                    
                    AddGrenades(_incr);

                    break;
                }

                case LootBoxTypes.RewardType.ammo:
                {
                    int _incr = estimatedCount < 0 ? TakeRandomValue(new int[]{3,5}) :estimatedCount;
                    
                    AddAmmo(_incr);
                    break;
                }
            }

            // Refreshes the menu so the new totals show.
            presenter.updateView();
    }

	int TakeRandomValue(int[] _values)
	{
		int n = _values.Length;

		// Integer Range excludes n, so each index from 0 to n-1 is possible.
		int index = UnityEngine.Random.Range(0,n);

		return _values [index];
	}

    void SaveGameData(GameData gData)
    {
        new Service.GameDataFileWork().SaveGameData(gData);
    }
		


	void startShake()
	{
		StartCoroutine ("lootItemShake");
	}

	IEnumerator lootItemShake()
	{
        // One pass shakes for shakeTime, then sets shaked, which ends the loop. Update later
        // clears shaked to start the next pass.
        while (!shaked && !isOpened)
		{
			elapsed = 0.0f;

			// Re-read each pass, so the shake is centred on the current rotation.
			originalRotation = transform.rotation;

			Vector3 originalEuler = originalRotation.eulerAngles;

			while (elapsed < shakeTime)
			{
				elapsed += Time.deltaTime;          
				// z is uniform in [-shakeRange/2, shakeRange/2). With range 20 the tilt is up to
				// 10 degrees either way.
				float z = UnityEngine.Random.value * shakeRange - shakeRange / 2.0f;
				transform.eulerAngles = new Vector3(originalEuler.x,originalEuler.y,originalEuler.z + z);
				// Waits one frame per step, so a pass lasts about shakeTime seconds of scaled
				// time.
				yield return null;
			}

			transform.rotation = originalRotation;


		    shaked = true;

			shakePauseTimer = 0;
		} 
	}
	void Update()
	{
        // Counts the pause between shakes. After shakePause seconds it clears shaked and restarts
        // the coroutine. Once opened, nothing restarts.
        if(shaked && !isOpened)
		{
			shakePauseTimer += Time.deltaTime;

			if(shakePauseTimer >= shakePause)
			{
				shaked = false;

				StartCoroutine ("lootItemShake");
			}
		}
	}

    void AddGrenades(int _incrementCount)
    {
        IMainMenuPresenter mainPresenter = MainMenuView.instance.presenter;

        var gData = mainPresenter.getGameData();

        var grenadeDesc = gData.weapons["grenade"];

	    // The raw count is raised first, then setGrenadesAmount is called on the same data before
	    // saving.
	    gData.grenadeAmount += _incrementCount;
	    gData.setGrenadesAmount();

        mainPresenter.saveGameData(gData);
    }

	void AddAmmo(int _incrementCount)
	{
       
        IMainMenuPresenter mainPresenter = MainMenuView.instance.presenter;

        var gData = mainPresenter.getGameData();

	    var weaponDescMap = gData.weapons;

        var weapabSet = MainProcessLogic.instance.weaponAbilitiesSet;

        foreach(var currenWeaponEntry in weaponDescMap)
        {
           // Only bought weapons receive ammo.
           if(!currenWeaponEntry.Value.isBought)
            {
                continue;
            }

            string weaponMenuName = currenWeaponEntry.Key;

            Weapon.Abilities weapabs = weapabSet.GetAbilitiesByMenuName(weaponMenuName);

            // Only main, melee and special weapons qualify. Every other category is skipped.
            if (weapabs.weaponCategory != WeaponObject.weaponCategory.main && weapabs.weaponCategory != WeaponObject.weaponCategory.melee && weapabs.weaponCategory != WeaponObject.weaponCategory.special)
            {
                continue;
            }

            int singleClipIncrementCount = weapabs.clipVol;

            // Adds whole clips per weapon. With clipVol 30 and an increment of 3, the weapon gains
            // 90 rounds.
            currenWeaponEntry.Value.ammo += (singleClipIncrementCount*_incrementCount);
        }

        // All weapon changes are made on the same data object and saved once at the end.
        mainPresenter.saveGameData(gData);
	}
}
