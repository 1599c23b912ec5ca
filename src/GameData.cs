/*
 * Holds the player's whole saved state as one serializable object: first-launch and purchase
 * flags, currency, settings, weapons, levels, XP, energy and achievement targets. resetToDefaults
 * builds a fresh state by filling the weapon and level dictionaries and then handing the object to
 * AchievementsGenerator. restoreDefaultSettings resets only the settings fields. Most settings are
 * private fields behind get/set method pairs, and soft and hard money are stored offset by a
 * random delta that their properties remove on read. The static DecrementEnergy helpers lower
 * energy and write the object back through GameDataFileWork.
 */
using System.Collections.Generic;
using Service;
using UnityEngine;
using System.Linq;


/// <summary>
/// Serializable so the object and its nested Weapon, Level and XP values can be written and read
/// back by the save code.
/// </summary>
[System.Serializable]
public class GameData
{
    #region FIRST LAUNCH FLAGS

    public bool created;

    #endregion


    #region IN APP PURCHASE FLAGS

    public bool adDisabled;

    #endregion

    public bool secondLevelTutorComplete;
	
	public bool mainMenuTutorialComplete;
	
	public int medKitTutorCount;


    public Dictionary<string, Weapon> weapons;
    public Dictionary<string, Level> levels;
    public List<string> selectedWeapons;

    [HideInInspector]
    public int mainSelectedWeapon;
    [HideInInspector]
    public int secondarySelectedWeapon;
    [HideInInspector]
    public int specialSelectedWeapon;

	//last menu selected index will be set to default
	public int lastCampaignSelected = 1;
	//last menu selected index will be set to default
	public int lastMissionSelected = 1;
    public int userGameSession;
	public XP xp;



    //------------------- energy --------------------
    // max energy default = 5 

    public int energy;
    public int energyMax;
    public double energyTimerLastTimeChecked;
    /// <summary>
    /// OptionalField lets data saved before this field existed still deserialize with formatters
    /// that honour the attribute, leaving the field at 0.
    /// </summary>
    [System.Runtime.Serialization.OptionalField] public double weaponDemoTimerLastTimeChecked;

	//Single Level and Campaign

	public bool firstLevelComplete
	{
		get
		{
			// Builds the key for campaign 1, level 1 and reads that entry's completed flag, so the
			// levels dictionary must hold that key or the indexer throws KeyNotFoundException.
			return levels[Service.SceneLoader.GenerateLevelName(1,1)].completed;
		}
	}

	private string language;
	public int lootBoxesAmount;
	public int medKitAmount;
	private float gameVolume;

	private bool isMusicOff;
	private bool isSoundOff;

	private int levelIndexObsolete;

	private int qualityLevel;
	private int resolutionLevel;
	public int initialResolutionWidth;
	public int initialResolutionHeight;
	private bool isShadowsOn;
	private int difficultyLevel;
	private float sensitivityLevel;

	public bool autoAim;


	//gang!
	public int gangAmount;
	public int grenadeAmount;
	private int _softMoneyAmount;
	private int _hardMoneyAmount;
	private int _smDelta;
	private int _hmDelta;
	/// <summary>
	/// Stores the amount plus a fresh random delta from 0 to 999 and subtracts it again on read.
	/// For example, setting 50 with delta 300 stores 350, and the getter returns 50. Every write
	/// draws a new delta, including the read-modify-write in changeSoftMoneyValue.
	/// </summary>
	private int softMoneyAmount{get{return _softMoneyAmount - _smDelta;} set{_smDelta = Random.Range(0,1000); _softMoneyAmount = value + _smDelta;} }
	private int hardMoneyAmount{get{return _hardMoneyAmount - _hmDelta;} set{_hmDelta = Random.Range(0,1000); _hardMoneyAmount = value + _hmDelta;} }

	public int gangSelected;
	public int[] team;

	//Main Menu tutorial complete flag.
	public bool menuTutorialCompleted;

	//end gang!

	public int bonusLevelComplete;

	public int bundleVersionNumber;
	//000 - 999, 1060 are equal to 1.0.60 
	[HideInInspector]public int version = 1077;

    #region ACHIEVEMENTS

    //achievements. backed up to save!! new achievements may be generated.

	public Dictionary<MainInGameLogic.WhatToDoAchievement,float> targetAchievements = new Dictionary<MainInGameLogic.WhatToDoAchievement, float>();
	/// <summary>
	/// Keeps the label text resolved when the target was added. refTargetAchievementsLocalizedText
	/// keeps the raw key, so GetAchievement can hand out a packet that resolves the text again on
	/// each read.
	/// </summary>
	public Dictionary<MainInGameLogic.WhatToDoAchievement,string> targetAchievementsLocalizedText = new Dictionary<MainInGameLogic.WhatToDoAchievement, string>();
    public Dictionary<MainInGameLogic.WhatToDoAchievement, string> refTargetAchievementsLocalizedText = new Dictionary<MainInGameLogic.WhatToDoAchievement, string>();
    public Dictionary<MainInGameLogic.WhatToDoAchievement,int> targetAchievementsBonus = new Dictionary<MainInGameLogic.WhatToDoAchievement, int>();
	public Dictionary<MainInGameLogic.WhatToDoAchievement,int> targetAchievementsXP = new Dictionary<MainInGameLogic.WhatToDoAchievement, int>();
	public void getNewAchievements()
	{
		// Passes this instance to AchievementsGenerator, which fills the target dictionaries.
		AchievementsGenerator.getAchievements(this);
	}

    #endregion

	/// <summary>
	/// Requires a "grenade" entry in weapons, which resetToDefaults creates; copies the bought
	/// count into that weapon's ammo.
	/// </summary>
	public void setGrenadesAmount()
	{
		//for bought grenades
		weapons["grenade"].ammo = grenadeAmount;
		//no need to init grenades amoutn on new game data, it's set to 0;
	}

    #region NEW GAME START AND DEFAULTS SETT
	
	/// <summary>
	/// Replaces all progress with a fresh state. Because the weapons and levels dictionaries are
	/// recreated here, any references held to the old ones stop reflecting this object.
	/// </summary>
	public void resetToDefaults()
	{
		lastCampaignSelected = 1;
		lastMissionSelected = 1;
		//here goes default EVERYTHING

		medKitTutorCount = 0;
		// A new game starts with three med kits.
		medKitAmount = 3;

        // IAP flags
        adDisabled = false;

		//xp + levels
		xp = new XP(0);

		energy = 5;
		energyMax = 5;
		energyTimerLastTimeChecked = 0;

		menuTutorialCompleted = false;
		autoAim = true;

        // Chooses RU or EN from the device's system language.
        language = SetDefaultLocal();

		created = true;
		gameVolume = 1f;
		isMusicOff = true;
		isSoundOff = true;
		isShadowsOn = true;
		difficultyLevel = 1;
		qualityLevel = 1;
		resolutionLevel = 2;
		sensitivityLevel = 0.4f;
		// Captures the display resolution at reset time; restoreDefaultSettings does not refresh
		// these two fields.
		initialResolutionWidth = Screen.currentResolution.width;
        initialResolutionHeight = Screen.currentResolution.height;
		levelIndexObsolete = 0;

		mainMenuTutorialComplete = false;
		secondLevelTutorComplete = false;

        // Goes through the properties, so each amount is stored with a newly drawn random delta.
        softMoneyAmount = 0;
        hardMoneyAmount = 3;
		lootBoxesAmount = 0;
		// Three zeroed slots.
		team = new int[3];
		grenadeAmount = 0;
		
		weapons =  new Dictionary<string, Weapon>();
		levels =  new Dictionary<string, Level>();
		selectedWeapons =new List<string>();
		// Arguments are name, isBought, ammo, watched, isTrial and wasTested. Only gun and grenade
		// start bought; gun starts with 36 ammo and uzi with 120.
		Weapon gun = new Weapon("gun", true, 36, false, false, false);
		Weapon silencer = new Weapon("silencer", false, 0, false, false, false);
		Weapon tes9 = new Weapon("tes9", false, 0, false, false, false);
		Weapon uzi = new Weapon("uzi", false, 120, false, false, false);
		Weapon m16 = new Weapon("m16", false, 0, false, false, false);
		Weapon ak47 = new Weapon("ak47", false, 0, false, false, false);
		Weapon rifle = new Weapon("rifle", false, 0, false, false, false);
		Weapon shotgun = new Weapon("shotgun", false, 0, false, false, false);
        Weapon grenade = new Weapon("grenade", true, 0, false, false, false);
        Weapon sniperRifle = new Weapon("sniperrifle", false, 0,false, false, false);

        weapons.Add("gun", gun);
		weapons.Add("silencer", silencer);
		weapons.Add("tes9", tes9);
		weapons.Add("uzi", uzi);
		weapons.Add("m16", m16);
		weapons.Add("ak47", ak47);
		weapons.Add("rifle", rifle);
		weapons.Add("shotgun", shotgun);
        weapons.Add("grenade", grenade);
        weapons.Add("sniperrifle", sniperRifle);


		//EPISODE 1
        AddLevelToGameData("level_1001", true, 0);
        // Only the first level starts available to play; these two are added locked, all with
        // score 0.
        AddLevelToGameData("level_1002", false, 0);
        AddLevelToGameData("level_1003", false, 0);

        // Runs last so the achievement setup sees the new weapons and levels.
        AchievementsGenerator.SetupDefaultAchievementsState(this);

		// Clears every Unity PlayerPrefs key, not just this game's settings.
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if a level with the same name is already present.
	/// </summary>
	private void AddLevelToGameData(string _levelRefName, bool _isAvailable, int score = 0)
	{
		levels.Add(_levelRefName, new Level(_levelRefName, _isAvailable, score));
	}
	
	//don't touch energy values on restore
	public void restoreDefaultSettings()
	{
        // Resets the same settings as resetToDefaults, but sets sensitivity to 0.7 where
        // resetToDefaults uses 0.4. Progress, money, weapons and levels are left as they are.
        language = SetDefaultLocal();

		created = true;
		gameVolume = 1f;
		isMusicOff = true;
		isSoundOff = true;
		isShadowsOn = true;
		difficultyLevel = 1;
		qualityLevel = 1;
		resolutionLevel = 2;
		sensitivityLevel = 0.7f;
		levelIndexObsolete = 0;
	}
    #endregion
    #region GAME SETT
    public void setLanguage(string value)
	{
		language = value;
	}
	
	public string getLanguage()
	{
		return language;
	}
	public void setQualityLevel(int value)
	{
		qualityLevel = value;
	}
	
	public int getQualityLevel()
	{
		return qualityLevel;
	}
	
	public void setResolutionLevel(int value)
	{
		resolutionLevel = value;
	}
	
	public int getResolutionLevel()
	{
		return resolutionLevel;
	}
	
	/// <summary>
	/// Takes no argument and flips the current shadow state on each call.
	/// </summary>
	public void setShadowsValue()
	{
		isShadowsOn = !isShadowsOn;
	}
	
	public bool getShadowsValue()
	{
		return isShadowsOn;
	}
	
	public void setDifficultyLevel(int value)
	{
		difficultyLevel = value;
	}
	
	public int getDifficultyLevel()
	{
		return difficultyLevel;
	}
	
	public void setSensitivityLevel(float value)
	{
		sensitivityLevel = value;
	}
	
	public float getSensitivityLevel()
	{
		return sensitivityLevel;
	}

	public void setSoftMoneyAmount(int value)
	{
		softMoneyAmount = value;
	}

	public int getSoftMoneyAmount()
	{
		return softMoneyAmount;
	}

	public void setHardMoneyAmount(int value)
	{
		hardMoneyAmount = value;
	}
	
	public int getHardMoneyAmount()
	{
		return hardMoneyAmount;
	}

	public void setVolumeData(float value)
	{
		gameVolume = value;
	}
	
	public float getVolumeData()
	{
		return gameVolume;
	}

	public void setMusicState(bool value)
	{
		isMusicOff = value;
	}
	
	public bool getMusicState()
	{
		return isMusicOff;
	}

	public void setSoundState(bool value)
	{
		isSoundOff = value;
	}
	
	public bool getSoundState()
	{
		return isSoundOff;
	}

	/// <summary>
	/// Subtracts the value, so a positive argument spends money and a negative one adds it. No
	/// check keeps the result at or above zero.
	/// </summary>
	public void changeSoftMoneyValue(int value)
	{
		softMoneyAmount -= value;
	}


	public void changeHardMoneyValue(int value)
	{
		hardMoneyAmount -= value;
	}

    #endregion
    #region REFAC CHECK

    /// <summary>
    /// Only campaign 1 can be played; every other number returns false.
    /// </summary>
    public bool CanCampaignBePlayed(int _campaignNum)
    {
        if (_campaignNum == 1)
            return true;
        return false;
    }


    #endregion

	#region ACHIEVEMENTS SETTINGS 
	
	/// <summary>
	/// Replaces all five dictionaries so that a new set of targets can be added;
	/// AddTargetAchievement throws on a type that is already present.
	/// </summary>
	public void ClearAchievements()
	{
		targetAchievements = new Dictionary<MainInGameLogic.WhatToDoAchievement, float>();
        targetAchievementsLocalizedText = new Dictionary<MainInGameLogic.WhatToDoAchievement, string>();
        refTargetAchievementsLocalizedText = new Dictionary<MainInGameLogic.WhatToDoAchievement, string>();
        targetAchievementsBonus = new Dictionary<MainInGameLogic.WhatToDoAchievement, int>();
        targetAchievementsXP = new Dictionary<MainInGameLogic.WhatToDoAchievement, int>();
    }
	
	/// <summary>
	/// Writes the same key into five parallel dictionaries. The localized label is resolved once
	/// here, while the raw key is kept for later re-resolution. If _xp is omitted, it defaults to
	/// 10.
	/// </summary>
	public void AddTargetAchievement(MainInGameLogic.WhatToDoAchievement _achievementType, float _amount,string _refLocalizedText, int _bonus, int _xp = 10 )
	{
		
		targetAchievements.Add(_achievementType, _amount);
		targetAchievementsLocalizedText.Add(_achievementType,GetLocalizedLabel.getLabel(_refLocalizedText));
        refTargetAchievementsLocalizedText.Add(_achievementType, _refLocalizedText);
        targetAchievementsBonus .Add(_achievementType, _bonus);
        targetAchievementsXP.Add(_achievementType, _xp);
	}

    /// <summary>
    /// Unpacks a packet into the field-by-field overload.
    /// </summary>
    public void AddTargetAchievement(PacketAchievementData _packetAchievementData)
    {
        AddTargetAchievement(_packetAchievementData.achievementType, _packetAchievementData.amount,
            _packetAchievementData.refLocalizedText, _packetAchievementData.bonus,_packetAchievementData.XP);
    }

    //method must be called only after one of weapon marked as crit achivement!
    public PacketAchievementData GetAchievement(MainInGameLogic.WhatToDoAchievement _achievementType)
    {
        // Reads the type from four of the dictionaries; a type that was never added throws
        // KeyNotFoundException.
        return new PacketAchievementData()
        {
            achievementType = _achievementType,
            amount = targetAchievements[_achievementType],
            refLocalizedText = refTargetAchievementsLocalizedText[_achievementType],
            bonus = targetAchievementsBonus[_achievementType],
            XP = targetAchievementsXP[_achievementType]
        };
    }

    #endregion

    #region PACKET DATA class for Safety Achievements getter and bonus

    /// <summary>
    /// Bundles one achievement target so it can be passed around as a single value.
    /// </summary>
    public class PacketAchievementData
    {
        public MainInGameLogic.WhatToDoAchievement achievementType;
        public float amount;
        public string refLocalizedText;
        /// <summary>
        /// Resolves the label from the stored key on every read, so it follows the current
        /// language.
        /// </summary>
        public string localizedText { get { return GetLocalizedLabel.getLabel(refLocalizedText); } }
        public int bonus;
        public int XP;

        public PacketAchievementData(MainInGameLogic.WhatToDoAchievement _achievementType,float _amount,string _refLocalizedText, int _bonus,int _XP = 10)
        {
            achievementType = _achievementType;
            amount = _amount;
            refLocalizedText = _refLocalizedText;
            bonus = _bonus;
            XP = _XP;
        }

        /// <summary>
        /// Needed by the object initializer in GetAchievement.
        /// </summary>
        public PacketAchievementData()
        {
        }
    }

    #endregion

    #region WEAPONS SETTINGS
    /// <summary>
    /// Per-weapon ownership and trial flags with ammo; customization is left at 0 by the
    /// constructor.
    /// </summary>
    [System.Serializable]
	public class Weapon
	{
		public string name;
		public bool wasWatched;
		public bool isBought;
		public bool isTrial;
		public bool wasTested;
		//gang
		public int ammo;
        public int customization;
		
		public Weapon(string name, bool isBought, int ammo, bool watched, bool isTrial, bool wasTested){
			this.wasWatched = watched;
			this.name = name;
			this.isBought = isBought;
			this.ammo = ammo;
            this.isTrial = isTrial;
			this.wasTested = wasTested;
		}
	}

	/// <summary>
	/// Compares names case-insensitively and scans the whole list, so a match anywhere in
	/// selectedWeapons returns true.
	/// </summary>
	public bool IsWeaponInSlot (string menuWeaponName)
	{
		bool result = false;
		foreach(string slotName in selectedWeapons)
		{
			if(menuWeaponName.ToLower() == slotName.ToLower())
			{
				result = true;
			}
		}
		return result;
	}

    #endregion
    #region LOCALIZATIONS

    /// <summary>
    /// Russian, Ukrainian and Belarusian system languages map to "RU"; every other language maps to
    /// "EN".
    /// </summary>
    private string SetDefaultLocal()
    {
        List<SystemLanguage> list = new List<SystemLanguage>() { SystemLanguage.Russian, SystemLanguage.Ukrainian, SystemLanguage.Belarusian };
        SystemLanguage localeLang = Application.systemLanguage;
        if (list.Contains(localeLang))
            return "RU";
        else
            return "EN"; 
    }
    #endregion


    #region COOP ENERGY HOOKS

    /// <summary>
    /// Does nothing when energy is already 0; otherwise it lowers energy by one and saves
    /// immediately.
    /// </summary>
    public static void DecrementEnergy(GameData gData) {
		if (gData.energy > 0) {
			gData.energy--;
			new GameDataFileWork ().SaveGameData (gData);
		}
	}

    /// <summary>
    /// Loads the saved data, decrements it and saves, without touching any GameData instance
    /// already held in memory.
    /// </summary>
    public static void DecrementEnergy()
    {
        GameData gData = new GameDataFileWork().LoadGameData();
        DecrementEnergy(gData);
    }
    #endregion

    #region GAMEDATA HELPERS

    /// <summary>
    /// Selects levels whose key parses to the given campaign index. The order follows dictionary
    /// enumeration.
    /// </summary>
    public List<Level> GetAllCampaignLevels(int _campaignIndex)
    {
		return levels.Where(x => IsCampaignNumberPresentInGameDataLevels(x.Key, _campaignIndex))
			.Select(x => x.Value).ToList();
	}

    /// <summary>
    /// Filters the campaign's levels down to those marked completed; an unknown campaign gives an
    /// empty list.
    /// </summary>
    public List<Level> GetCompletedLevels(int _campaignIndex)
    {
        List<Level> campaignLevels = GetAllCampaignLevels(_campaignIndex);

        //to simplificate getting more lvls than available, getting above
        List<Level> completed = campaignLevels.Where(x => x.completed).ToList();

        return completed;
    }
    /// <summary>
    /// Parses the level key into campaign and level indexes and checks only the campaign part.
    /// </summary>
    private bool IsCampaignNumberPresentInGameDataLevels(string _levelName, int _campaign)
	{
		int outCampaignIndex, outLevelIndex;
		SceneLoader.LevelNameToIndexes(_levelName, out outCampaignIndex, out outLevelIndex);

		if (_campaign == outCampaignIndex)
			return true;
		return false;
	}

    public bool LevelNamePresentInGameData(string _name)
    {
        return levels.ContainsKey(_name);
    }

    #endregion

    #region CLASSES

    /// <summary>
    /// Tracks experience points and derives the level from a fixed table of thresholds.
    /// </summary>
    [System.Serializable]
    public class XP
    {
        private int currentXp;

        //default level xp targets
        private int[] xpTargets = new int[] { 0, 10, 200, 400, 800, 1600, 3200, 6400, 9000 };
        /// <summary>
        /// Marks the highest level the player has already been shown; it starts at 1.
        /// </summary>
        public int lastViewLevel { get; private set; }

        /// <summary>
        /// Steps the viewed level forward by one but never past the current level.
        /// </summary>
        public void IncrementLastViewLevel()
        {
            lastViewLevel++;
            if (lastViewLevel > getCurrentLevel())
                lastViewLevel = getCurrentLevel();
        }

        /// <summary>
        /// True while levels have been gained that have not been shown yet.
        /// </summary>
        public bool newLevel { get { return lastViewLevel < getCurrentLevel(); } }

        public XP()
        {
            //lastViewLevel always must be set to 1
            lastViewLevel = 1;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so lastViewLevel is 1 before the XP is
        /// set.
        /// </summary>
        public XP(int startingXp) : this()
        {
            setXp(startingXp);
        }

        public int getCurrentXp()
        {
            return currentXp;
        }

        /// <summary>
        /// Returns the threshold of the next level, capped at the last entry. For example, at level
        /// 2 it returns 200, and at level 9 it returns 9000.
        /// </summary>
        public int getCurrentXpReq()
        {
            return xpTargets[Mathf.Min(getCurrentLevel(), xpTargets.Length - 1)];
        }

        /// <summary>
        /// Level i+1 covers thresholds[i] up to thresholds[i+1]. For example, 0 XP gives level 1,
        /// 150 gives level 2, and 9000 or more falls out of the loop and gives 9.
        /// </summary>
        public int getCurrentLevel()
        {
            for (int i = 0; i < xpTargets.Length - 1; i++)
            {
                if (currentXp >= xpTargets[i] && currentXp < xpTargets[i + 1])
                {
                    return i + 1;
                }
            }
            return xpTargets.Length;
        }

        /// <summary>
        /// Returns the fraction of the way from the current level's threshold to the next one. For
        /// example, 150 XP at level 2 gives (150-10)/(200-10), about 0.74. At the top level it
        /// returns 1.
        /// </summary>
        public float getPercentInToLevel()
        {
            int level = getCurrentLevel();
            if (level == xpTargets.Length)
            {
                return 1f;
            }

            decimal diff = currentXp - xpTargets[level - 1];
            decimal total = xpTargets[level] - xpTargets[level - 1];
            float fract = (float)diff / (float)total;
            fract = Mathf.Clamp01(fract);
            return fract;
        }

        public void setXp(int newXp)
        {
            currentXp = newXp;
        }

        /// <summary>
        /// Returns true when the added XP changes the computed level.
        /// </summary>
        public bool addXp(int xp)
        {
            int last = getCurrentLevel();
            currentXp += xp;
            if (getCurrentLevel() == last)
            {
                return false;
            }
            return true;
        }
    }


    /// <summary>
    /// Per-level progress, keyed in GameData.levels by refLevelName.
    /// </summary>
    [System.Serializable]
    public class Level
    {
        public string refLevelName;

        public bool enabledLevelToPass;
        public int score;
        public bool completed;
        public int difficultyLevelPassed;
        public Dictionary<MainInGameLogic.WhatToDoAchievement, bool> objectives
            = new Dictionary<MainInGameLogic.WhatToDoAchievement, bool>();
        /// <summary>
        /// Starts a level uncompleted with no difficulty passed; when built through this
        /// constructor alone, refLevelName stays null.
        /// </summary>
        public Level(bool enabled, int score = 0)
        {
            enabledLevelToPass = enabled;
            this.score = score;
            difficultyLevelPassed = 0;
            completed = false;
        }

        public Level(string _refName, bool enabled, int score = 0) : this(enabled, score)
        {
            refLevelName = _refName;
        }
    }

    #endregion

}
