/*
 * Runs the loot-box reward screen. Setup fills the weight table. generateLootBoxes then finds
 * every child box and gives each one a weighted-random reward, a closed look and shake settings.
 * At level 2 the first four boxes get fixed rewards instead. A click reaches lootBoxPressed, which
 * opens the box once and shows its reward sprite. The close button appears only when every box is
 * open. Closing shows a tutorial message if the tutorial is running, then hands off to the
 * new-items panel.
 */
using Service;
using System;
using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

public class LootBoxController : MonoBehaviour 
{
	public Container container;

    public RuntimeAnimatorController startAnimation;
    public RuntimeAnimatorController closedIdleAnimation;
    public RuntimeAnimatorController openAnimation;
    public IMainMenuView view;

    public Sprite lootBoxClosedSprite;
    public Sprite lootBoxOpenedSprite;

    public Sprite energyLootSprite;
    public Sprite ammoLootSprite;
    public Sprite grenadesLootSprite;
    public Sprite softMoneyLootSprite;
    public Sprite hardMoneyLootSprite;

    public GameObject lootBoxRoot;

    LootBoxItem[] lootBoxesArray;

    public GameObject closeButton;

    public GameObject backgroundFX;

    /// <summary>
    /// Per-reward weights indexed by the rewardThings constants, with weightTotal as their sum.
    /// </summary>
    int[] weights;
    int weightTotal;

	public float shakeIntensity = 1f;
	public float shakeRange = 20f;
	public float shakeTime = 2f;
	public float pause = 3f;

    [Serializable]
    public class Container : AbstractComponentContainer
    {
		public Transform lights;
		public Transform BlackScrn;
    }

    /// <summary>
    /// Maps the index found in randomizeRewardType to a reward type. The values must match the
    /// order of the weights array.
    /// </summary>
    struct rewardThings
    {
        public const int energy = 0;
        public const int softMoney = 1;
        public const int hardMoney = 2;
        public const int ammo = 3;
        public const int grenades = 4;
    }

    /// <summary>
    /// Must run before generateLootBoxes, because randomizeRewardType reads the weights set here.
    /// </summary>
    public void init(IMainMenuView view)
    {
        this.view = view;

        setRewardsWeights();
    }

    public void generateLootBoxes()
    {
        // Every LootBoxItem under the root takes part, including inactive ones, so the box count
        // comes from the scene hierarchy.
        lootBoxesArray = lootBoxRoot.GetComponentsInChildren<LootBoxItem>();

		int currentLvl = MainMenuView.instance.presenter.getGameData ().xp.getCurrentLevel ();

        // At level 2 the boxes are first set up as in the general branch. Boxes 0 to 3 then have
        // their random reward and count overwritten with fixed values. Any further boxes keep the
        // random reward.
        if (currentLvl == 2)
         {
                for (int i = 0; i < lootBoxesArray.Length; i++)
                {
                    lootBoxesArray[i].init(this);

                    LootBoxTypes.RewardType rewardType = randomizeRewardType();

                    lootBoxesArray[i].rewardType = rewardType;

                    // A count of -1 tells LootBoxItem to choose a random amount when opened.
                    lootBoxesArray[i].estimatedCount = -1;

                    lootBoxesArray[i].isOpened = false;

				    lootBoxesArray[i].shakeIntensity = shakeIntensity;
				    lootBoxesArray[i].shakeRange = shakeRange;
				    lootBoxesArray[i].shakeTime = shakeTime;
				    lootBoxesArray[i].shakePause = pause;

                    lootBoxesArray[i].setAnimation(closedIdleAnimation);
                    lootBoxesArray[i].setClosedView(lootBoxClosedSprite);

                    switch (i)
                    {
                        case 0:
                        {
                            lootBoxesArray[i].rewardType = LootBoxTypes.RewardType.softmoney;
                            // A fixed count makes the item skip its random amount, so this box
                            // gives exactly 2500.
                            lootBoxesArray[i].estimatedCount = 2500;
                            break;
                        }

                        case 1:
                        {
                            lootBoxesArray[i].rewardType = LootBoxTypes.RewardType.softmoney;
                            lootBoxesArray[i].estimatedCount = 2500;
                            break;
                        }

                        case 2:
                        {
                            lootBoxesArray[i].rewardType = LootBoxTypes.RewardType.hardmoney;
                            lootBoxesArray[i].estimatedCount = 1;
                            break;
                        }

                        case 3:
                        {
                            lootBoxesArray[i].rewardType = LootBoxTypes.RewardType.grenades;
                            lootBoxesArray[i].estimatedCount = 2;
                            break;
                        }
                    }
                }
            }else
              {
                for (int i = 0; i < lootBoxesArray.Length; i++)
                {
                    lootBoxesArray[i].init(this);

                    LootBoxTypes.RewardType rewardType = randomizeRewardType();

                    lootBoxesArray[i].rewardType = rewardType;

                    lootBoxesArray[i].estimatedCount = -1;

                    lootBoxesArray[i].isOpened = false;

				    lootBoxesArray[i].shakeIntensity = shakeIntensity;
				    lootBoxesArray[i].shakeRange = shakeRange;
				    lootBoxesArray[i].shakeTime = shakeTime;
				    lootBoxesArray[i].shakePause = pause;

                    lootBoxesArray[i].setAnimation(closedIdleAnimation);
                    lootBoxesArray[i].setClosedView(lootBoxClosedSprite);
                }
              }

        // Hidden until every box is opened.
        closeButton.SetActive(false);

        backgroundFX.SetActive(true);
    }

    public LootBoxTypes.RewardType randomizeRewardType()
    {
        LootBoxTypes.RewardType reward = LootBoxTypes.RewardType.energy;

        int sum = 0;
        int value = 0;
        // guess is uniform over [0, weightTotal). With weights 25, 75, 1, 35 and 15 the total is
        // 151. guess 30 passes 25 and stops at the running sum 100, giving index 1, softmoney.
        // guess 0 gives energy.
        int guess = UnityEngine.Random.Range(0, weightTotal);

        for (value = 0; value < weights.Length; value++)
        {
            sum += weights[value];

            // Because guess is below the total, the loop always breaks before value reaches
            // weights.Length.
            if (sum > guess)
            {
                break;
            }
        }

        switch (value)
        {
            case rewardThings.energy:
            {
                reward = global::LootBoxTypes.RewardType.energy;
                break;
            }

            case rewardThings.softMoney:
            {
                reward = global::LootBoxTypes.RewardType.softmoney;

                break;
            }

            case rewardThings.hardMoney:
            {
                reward = global::LootBoxTypes.RewardType.hardmoney;
                break;
            }

            case rewardThings.ammo:
            {
                reward = global::LootBoxTypes.RewardType.ammo;
                break;
            }

            case rewardThings.grenades:
            {
                reward = global::LootBoxTypes.RewardType.grenades;
                break;
            }
        }

        return reward;
    }

    public void setRewardsWeights()
    {
        // Order must match the rewardThings constants. Hard money has weight 1, a 1 in 151 chance
        // per box.
        weights = new int[5]
        {   
            25,//energy
            75,// solt money
            1,//hard money
            35,//ammo
            15//grenades
        };

        weightTotal = 0;

        foreach (int weight in weights)
        {
            weightTotal += weight;
        }
    }

    public void lootBoxPressed(LootBoxItem item)
    {
        if(!item.isOpened)
        {
            // Marked opened before the all-opened check, so the last box opened counts and the
            // close button appears.
            item.isOpened = true; //фикс косяка когда закрытие окна -- open many times 

            closeButton.SetActive(IsAllLootBoxesOpened());

            item.setAnimation(openAnimation);

            switch(item.rewardType)
            {
                case LootBoxTypes.RewardType.energy:
                {
                    item.setOpenedView(energyLootSprite);
                    break;
                }

                case LootBoxTypes.RewardType.ammo:
                {
                    item.setOpenedView(ammoLootSprite);
                    break;
                }

                case LootBoxTypes.RewardType.grenades:
                {
                    item.setOpenedView(grenadesLootSprite);
                    break;
                }

                case LootBoxTypes.RewardType.softmoney:
                {
                    item.setOpenedView(softMoneyLootSprite);
                    break;
                }

                case LootBoxTypes.RewardType.hardmoney:
                {
                    item.setOpenedView(hardMoneyLootSprite);
                    break;
                }
            }

            // The sound plays only on the first opening of each box.
            view.playSound(MainMenuView.SoundType.GainReward);
        }
    }

    bool IsAllLootBoxesOpened()
    {
        for(int i = 0; i < lootBoxesArray.Length; i++)
        {
            if(!lootBoxesArray[i].isOpened)
            {
                return false;
            }
        }

        return true;
    }

    public void CloseButtonPressed()
    {
		// In the tutorial, time is paused while a black screen and info message are shown. Their
		// callback hides the screen, restores timeScale and then opens the new-items panel.
		if (MainProcessLogic.instance.tutorialRun)
		{
			container.BlackScrn.gameObject.SetActive (true);

			Action _action = () =>
			{
				container.BlackScrn.gameObject.SetActive (false);

				Time.timeScale = 1;
				OpenNewItemsPanel();
			};
	     
            // The localization key is the Russian text itself, with an empty string passed as the
            // second argument.
            string message = Localization.value("Получай уникальные подарки в кейсах каждый день", string.Empty);

            Time.timeScale = 0;

            OnScreenMessager.InfoMessage(message, _action);

		}else
        {
            OpenNewItemsPanel();
        }
    }

    void OpenNewItemsPanel()
    {
        gameObject.SetActive(false);

        // The panel is shown for the last viewed level, which may differ from the current XP level
        // used in generateLootBoxes.
        int currentLevel = MainMenuView.instance.presenter.getGameData().xp.lastViewLevel;

        Action _action = () =>
        {
            // The controller is already inactive here. The callback deactivates it again and then
            // tells the main menu the loot box was closed.
            gameObject.SetActive(false);
            MainMenuView.instance.closeLootBoxPressed();
        };

        MainMenuView.instance.container.newItemsPanel.ShowPanel(currentLevel, _action);

    }
}
