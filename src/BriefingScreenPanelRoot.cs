/*
 * Shows the briefing for one campaign mission. Setup stores the campaign and mission numbers,
 * looks up that level's saved record and fills the objective slots from the level's achievement
 * data. Show then refreshes the briefing view and the three difficulty stars. PlayPressed decides
 * how the level starts: with no energy it shows an energy error; for any mission other than
 * campaign 1 missions 1 and 2 it first shows an ad offer whose reward tops up ammo and grenades;
 * otherwise it starts the level directly. Setup must run before Show or PlayPressed, because both
 * read the stored numbers.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BriefingScreenPanelRoot : AbstractMainMenuPanelRoot
{
    /// <summary>
    /// Editor-assigned scene references: objective slots, star images with filled and empty
    /// sprites, and the colors for completed and uncompleted objectives.
    /// </summary>
    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public BriefingManager briefingView;
        public ObjectiveElement[] objectiveElements;
        public Button startButton;
        public Color doneColor;
        public Color uncompleteColor;
        public Text levelName;
        public Image[] stars;
        public Sprite filledStar;
        public Sprite emptyStar;
    }
    
    [Serializable]
    public class ObjectiveElement
    {
        public Image icon;
        public Text txt;
    }
    
    public Container container;
    /// <summary>
    /// Set only by Setup and read later by the star refresh, PlayPressed and the offer callbacks to
    /// rebuild the level name and start the level.
    /// </summary>
    private int campaignNum;
    private int missionNum;
    
    public void Setup(int _campaign, int _mission)
    {
        campaignNum = _campaign;
        missionNum = _mission;

        string levelName = Service.SceneLoader.GenerateLevelName(_campaign, _mission);
        // A level record must exist under the generated name in the game data.
        GameData.Level _level = MainMenuView.instance.presenter.getGameData().levels[levelName];

        // Setup Briefing and Achievements
        container.levelName.text = Localization.value(levelName, String.Empty);

        AchievementsGenerator.AchievementGeneratorDataContainer achievemntContainer =
            AchievementsGenerator.GetAchievementDataConatiner(levelName);

        // Set Achievements elements to empty
        for (int i = 0; i < container.objectiveElements.Length; ++i)
        {
            // Hiding every slot first means that slots beyond the achievement count stay hidden;
            // for example, with 3 slots and 2 achievements the third slot stays off.
            ClearAchievementElement(container.objectiveElements[i]);
        }

        // Fill the elements
        for (int i = 0; i < container.objectiveElements.Length && i < achievemntContainer.achievements.Count; ++i)
        {
            // The loop stops at the smaller of the slot count and the achievement count, so extra
            // achievements are not drawn.
            DrawObjectiveElement(container.objectiveElements[i], _level, achievemntContainer.achievements[i]);
        }
    }
    
    public override void Show()
    {
        base.Show();
        UpdateView();
        MainMenuView.instance.ShowTopPanel(true);
    }
    
    public override void Hide()
    {
        base.Hide();
        MainMenuView.instance.ShowTopPanel(false);
    }

    private void UpdateView()
    {
        container.briefingView.updateView();
        UpdatePassedDif();
    }
    
    private void UpdatePassedDif()
    {        
        string levelName = Service.SceneLoader.GenerateLevelName(campaignNum, missionNum);
        GameData.Level _level = MainMenuView.instance.presenter.getGameData().levels[levelName];
        int levelPassed = _level.difficultyLevelPassed;
        
        // Assumes at least three star images. The first difficultyLevelPassed stars are filled;
        // for example, a value of 2 fills stars 0 and 1 and leaves star 2 empty, and any value of
        // 3 or more fills all three.
        for (int i=0; i < 3; i++)
        {
            container.stars[i].sprite = container.emptyStar;
            if (i < levelPassed)
            {
                container.stars[i].sprite = container.filledStar;
            
            }
            else
            {
                container.stars[i].sprite = container.emptyStar;
            }
        }
    }
    
    private void ClearAchievementElement(ObjectiveElement _element)
    {
        _element.icon.enabled = false;
        _element.txt.enabled = false;
    }

    private void DrawObjectiveElement(ObjectiveElement _element, GameData.Level _level, GameData.PacketAchievementData _objective)
    {
        _element.icon.enabled = true;
        _element.txt.enabled = true;

        MainInGameLogic.WhatToDoAchievement achievementType = _objective.achievementType;
        // The level's objectives map, keyed by achievement type, holds whether that objective has
        // been completed.
        bool isSuccessful = _level.objectives[achievementType];
        float currentAmount = _objective.amount;

        AchievementSprite achiS = new AchievementSprite();
        _element.icon.sprite = achiS.GetSprite(achievementType);
        // A completed objective always reads "100%"; otherwise the slot shows the achievement's
        // raw amount value.
        if (isSuccessful)
            _element.txt.text =
                "100%"; 
        else
            _element.txt.text = currentAmount.ToString();

        
        Image image = _element.icon;
        // The icon and the text share one color, chosen by completion.
        Color color = isSuccessful ? container.doneColor : container.uncompleteColor;
        _element.txt.color = color;
        image.color = color;
        
        
    }


    /// <summary>
    /// Hands the given GameObject to the presenter's OpenPanel with false as the second argument.
    /// </summary>
    public void SelectDifficultyPressed(GameObject _go)
    {
       MainMenuView.instance.presenter.OpenPanel(_go, false);
    }

    public void PlayPressed()
    {
       GameData _data = MainMenuView.instance.presenter.getGameData();

        // Energy below 1 blocks the start, and the error's callback routes to the energy button
        // handler.
        if (_data.energy < 1)
        {
            MainMenuView.instance.showEnergyError(()=>MainMenuView.instance.energyButtonPressed());
        }
        else if (!((campaignNum == 1) && ((missionNum == 1) || (missionNum == 2))))
        {
            // Reached for every mission except campaign 1 missions 1 and 2; for example, campaign
            // 1 mission 3 and campaign 2 mission 1 both get the offer.
            ShowFreeAmmoOffer();
        }
        else
        {
            // Campaign 1 missions 1 and 2 start without any offer.
            MainMenuView.instance.presenter.StartLevel(campaignNum, missionNum);
        }
    }

    private void ShowFreeAmmoOffer()
    {
        // Passed as the hide callback, so closing the offer without watching still starts the
        // level. The success path (AddAmmo) starts the level itself after saving.
        Action startLevel = delegate ()
        {
            MainMenuView.instance.presenter.StartLevel(campaignNum, missionNum); 
        };
        OffersPanels.instance.Show(OffersPanels.instance.container.ammoGrenadeOffer, AbstractOfferPanelRoot.OfferType.Ad, AddAmmo ,startLevel);
    }

    private void AddAmmo()
    {
        var _gameData = MainMenuView.instance.presenter.getGameData();
        foreach (var _weapon in _gameData.weapons)
        {
            // Each owned weapon entry is matched to its abilities by its menu name.
            var weaponAbil = MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByMenuName(_weapon.Value.name);
            
            if (weaponAbil.weaponCategory == WeaponObject.weaponCategory.throwWeapon)
            {
                // Each throw-weapon entry adds one grenade, whether or not it is bought.
                _gameData.grenadeAmount += 1;
            }
            else
            {
                // Only bought weapons below max ammo get one clip, clamped to the max. For
                // example, ammo 25, clip 10 and max 30 gives 35, which is clamped to 30.
                if (_weapon.Value.isBought && _weapon.Value.ammo < weaponAbil.maxAmmo)
                {
                    _weapon.Value.ammo += weaponAbil.clipVol;
                    _weapon.Value.ammo = Mathf.Min(_weapon.Value.ammo, weaponAbil.maxAmmo);
                }
            }
        }

        // The data is saved before the level starts, so the added ammo is persisted.
        MainMenuView.instance.presenter.saveGameData(_gameData);
        MainMenuView.instance.presenter.StartLevel(campaignNum, missionNum);

    }
}
