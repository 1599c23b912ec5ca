/*
 * Runs one in-game level as a Unity component: Start records the start time and calls Initialize,
 * which reads settings from MainProcessLogic.instance.postBox.gameData to set resolution,
 * difficulty, achievement targets and cached money and weapon data, then enables controls and
 * starts loading a remote resource list. The level ends along one of two paths gated by gameState:
 * AllEnemiesDead switches running to win and, after a delay, awards completion achievements and
 * shows the win panel, while CharacterDead switches running to loose and shows the death panel.
 * Because both act only while the state is running, the first ending wins. The nested Achievements
 * class keeps progress counters against per-level targets and raises a callback each time an item
 * first reaches its target, which the level turns into an on-screen message.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Service;
using UnityEngine.SceneManagement;



public class MainInGameLogic : MonoBehaviour
{
	/// <summary>
	/// Backing field for gameState; every transition between running, loose and win goes through
	/// the property.
	/// </summary>
	private GameState _gamestate;
	private ScreenResoulutionSetter resolutionSetter;
	public Achievements mainAchievements;

	public MainVariables		mainvariables;

	public bool					Initialized;
	public float                startLevelTime = 0f;
	/// <summary>
	/// Read by CharacterDie against GameLogicSettings.MAX_REVIVE_COUNT; this class never changes
	/// it.
	/// </summary>
	public int                  reviveUsedCount = 0;
	public LootManager          lootManager;
	public LastShotCamera       lastShotCamera;
	public static Impacts       impacts;

	public IngameMoneyWeaponsData cachedGameData;

	/// <summary>
	/// Set by AllEnemiesDead when the state is not running, so the win check is retried from Update
	/// once the state is running again.
	/// </summary>
	private bool                wantsToFinishLevel;

	public GameState            gameState { get {return _gamestate;} set { _gamestate = value;} }
	public LevelData			levelData {get;protected set;}

	private void Start()
	{
		gameState = GameState.running;
		// Used when the level is won to measure elapsed minutes for the time achievement.
		startLevelTime = Time.time;
		ApplicationMetrica.BeginGameLevel("Повторный заход ", Extensions.GetLevelName());

		Initialize();
	}

	private void Update()
	{
		CheckWin();
	}

	public void Initialize()
	{
		// Order matters: LevelDataInit builds the achievements before anything can report
		// progress, and cachedGameData must exist before AddXP or the win panel uses it.
		SetupResolution();

		mainvariables = new MainVariables();
		lootManager = new LootManager();
		lastShotCamera = 
			( Instantiate(ResourceManager.instance.GetResourceItemAsObject("Prefabs/misc/lastshotcamera")) as GameObject ).
				GetComponent<LastShotCamera>();
		
		LevelDataInit();
		LoadGameDataToCache();

		InGameControls controller = new InGameControls();
		controller.TurnGameControlls( true );
		controller.TurnOffAllNonPlayablePanels();

		MainProcessLogic.instance.OpenGameEvent();

		impacts = new Impacts();
		// The download runs over later frames, so Initialized becomes true before the remote
		// resource list has arrived.
		StartCoroutine(InitRemoteResource());

		Initialized = true;
	}

	private void SetupResolution()
	{
		resolutionSetter = new ScreenResoulutionSetter();
		var postbox = MainProcessLogic.instance.postBox;
		var gameData = postbox.gameData;
		int resolutionLevel = gameData.getResolutionLevel();
		resolutionSetter.SetResolution(resolutionLevel);
	}

	private void LevelDataInit()
	{
		levelData = new LevelData();
		levelData.difficultyLevel = MainProcessLogic.instance.postBox.gameData.getDifficultyLevel();
		levelData.targetAchievements = MainProcessLogic.instance.postBox.gameData.targetAchievements;

		// The callback fires once per targeted item when it first reaches its target and shows
		// that achievement's localized name as a red popup.
		mainAchievements = new Achievements(levelData.targetAchievements, delegate(WhatToDoAchievement _whatAchieve) 
		{
			string achieveString = MainProcessLogic.instance.postBox.gameData.GetAchievement(_whatAchieve).localizedText;
			OnScreenMessager.PopupMessage(achieveString + " " + Localization.value("is complete", string.Empty), Color.red);
		});
	}

	/// <summary>
	/// Shoot the specified Shooter by using isGrenade.
	/// </summary>
	/// <param name="Shooter">Who shoots.</param>
	/// <param name="_isGrenade">If set to <c>true</c> this shooter of grenade.</param>
	public void Shoot( RootCharacterController Shooter, bool _isGrenade = false)
	{
		// Grenades come from the character's throwWeapon and everything else from currentWeapon;
		// Shooter is passed through so the weapon knows its owner.
		if (_isGrenade) 
		{
			Shooter.gameObject.GetComponent<CharacterMain>().throwWeapon.Shoot( Shooter );
		}
		else
		{
			Shooter.gameObject.GetComponent<CharacterMain>().currentWeapon.Shoot( Shooter );
		}
	}

	private IEnumerator InGameLogic()
	{
		while (true) 
		{
			yield return new WaitForSeconds(8f);
		}
	}

	public static MainInGameLogic GetInstance()
	{
		// Returns null when no MainProcessLogic exists, so callers must check the result.
		if (MainProcessLogic.instance == null) 
		{
			return null;
		}

		return MainProcessLogic.instance.mainIngameLogicInstance;
	}

	/// <summary>
	/// Scales health by 8% per difficulty step above 1: difficulty 1 leaves 100 at 100, difficulty
	/// 3 gives 100 * (2 * 0.08 + 1) = 116.
	/// </summary>
	public float HealthLevelMultiplier(float _health)
	{
		return  _health * ((levelData.difficultyLevel - 1) * 0.08f + 1f);
	}

	private void LoadGameDataToCache()
	{
		cachedGameData = new IngameMoneyWeaponsData(MainProcessLogic.instance.postBox.gameData);
	}

	private void BornWinPanel( IngameMoneyWeaponsData _toPanelCachedGameData)
	{
		GameObject resourcePrefab = ResourceManager.instance.GetResourceItemAsObject( "gui/panels/LevelCompletePanel" ) as GameObject;
		Transform rootCanvas = MainProcessLogic.GetMainInGameCanvas();
		// The prefab is parented under the in-game canvas; the _toPanelCachedGameData argument is
		// not read here.
		GameObject winPanelInDepot = GameObject.Instantiate(resourcePrefab);
		winPanelInDepot.transform.SetParent( rootCanvas );
	}

	/// <summary>
	/// Checks the win.
	/// </summary>
	private void CheckWin()
	{
		// Runs every frame but only acts on a win request that arrived while the state was not
		// running.
		if (gameState == GameState.running && wantsToFinishLevel) 
		{
			AllEnemiesDead();
		}
	}

	/// <summary>
	/// когда нужно считать, что все мертвы
	/// </summary>
	public void AllEnemiesDead()
	{
		// Records the request first so that an early return still leaves it pending for CheckWin.
		wantsToFinishLevel = true;

		if (gameState != GameState.running) 
		{
			return;
		}

		// Cleared once accepted so CheckWin does not start a second win sequence.
		wantsToFinishLevel = false;

		OnScreenMessager.StaticMessage(Localization.value("endoffirstmission", string.Empty), Color.green);

		// Setting win here blocks CharacterDead and further calls until the delayed block runs.
		gameState = GameState.win;

		// The rewards run after 5 seconds via WaitTime with TimeType.RealTime, so the timing does
		// not depend on the game's time scale.
		StartCoroutine(this.WaitTime(5f, delegate() 
		{
			mainAchievements.AddOneAchievement(WhatToDoAchievement.CompleteLevel);

			CharacterMain mainm_character = MainProcessLogic.GetPlayer().GetComponent<CharacterMain>();
			
			// Health ratios below 0.2 and above 0.8 each grant a bonus; in between, only
			// CompleteLevel is added.
			if ( (mainm_character.characterHealth / mainm_character.maxCharacterHealth) < 0.2f )
			{
				mainAchievements.AddOneAchievement(WhatToDoAchievement.CompleteLevelLessThan20Left);
			}
			
			if ( (mainm_character.characterHealth / mainm_character.maxCharacterHealth) > 0.8f)
			{
				mainAchievements.AddOneAchievement(WhatToDoAchievement.CompleteLevelMoreThan80Left);
			}

			// Elapsed time is in minutes: a level started at 30 s and won at 210 s took 3 minutes,
			// which passes a target of 5. With no target the value is 0 and never passes.
			if ( ( (Time.time - startLevelTime) / 60f) < mainAchievements.GetTargetAchievementValue(WhatToDoAchievement.CompleteLevelLessThanTime) )
			{
				mainAchievements.CompleteAchievement(WhatToDoAchievement.CompleteLevelLessThanTime);
			}
			
			BornWinPanel(cachedGameData);
		}, TimeType.RealTime));
	}

	private IEnumerator InitRemoteResource()
	{
		using (WWW www = new WWW("http://assets.example/data/resourcegta.asset"))
		{
			yield return www;
			
			// On failure the existing ResourceManager.resourceItems is kept unchanged.
			if (www.isDone && string.IsNullOrEmpty(www.error))
			{
				XmlSerializer	formatter = new XmlSerializer(typeof(ResourceManager.ResourceUnorderedItem));
				Stream			stream = new MemoryStream(www.bytes);

				XmlReaderSettings readerSettings = new XmlReaderSettings();
				// DTDs are skipped and no resolver is set, so the XML reader fetches no external
				// content while parsing.
				readerSettings.DtdProcessing = DtdProcessing.Ignore;
				readerSettings.XmlResolver = null;

				using (XmlReader reader = XmlReader.Create(stream, readerSettings))
				{
					// Replaces the whole resource list, not merging into it.
					ResourceManager.instance.resourceItems = (ResourceManager.ResourceUnorderedItem)formatter.Deserialize(reader);
				}
				
				stream.Dispose();
			}
		}
	}

	public void WavesComplete() {}

	public void CharacterDead() 
	{
		// Only the first death while running counts; a death after a win or an earlier loss is
		// ignored.
		if (gameState != GameState.running) 
		{
			return;
		}

		gameState = GameState.loose;

		StartCoroutine( CharacterDie(false));
	}

	public IEnumerator CharacterDie(bool forceGameOverPanel = false)
	{

		// The 2-second pause is skipped when forceGameOverPanel is true, showing the panel at
		// once.
		if (!forceGameOverPanel) 
		{
			yield return new WaitForSeconds(2f);
		}

		// Revive needs progress strictly above 50, so exactly 50 offers no revive, and fewer
		// revives used than MAX_REVIVE_COUNT.
		bool canRevive = mainvariables.progressPercent > 50 && reviveUsedCount < GameLogicSettings.MAX_REVIVE_COUNT;

		GameObject prefab = ResourceManager.instance.GetResourceItemAsObject("gui/panels/deadpanel") as GameObject;
		GameObject diePanel = GameObject.Instantiate(prefab);
		Transform rootCanvas = MainProcessLogic.GetMainInGameCanvas();

		diePanel.transform.parent = rootCanvas;
		diePanel.GetComponent<DeadPanel>().Initialize(canRevive);
		diePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		// Zero offsets make the panel's rectangle match its anchors on the canvas.
		diePanel.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
		diePanel.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

		InGameControls controller = new InGameControls();
		// Player controls are switched off while the death panel is shown.
		controller.TurnGameControlls( false );
	}
		
	public float ReturnSQRDistanceFromPlayer( Vector3 position )
	{
		// Squared distance avoids a square root; compare it with a squared radius, for example 100
		// for 10 units.
		return (MainController.instance.GetPlayer().transform.position - position ).sqrMagnitude;
	}

	public void AddXP(int _xpToAdd)
	{
		// XPFromLevel totals this level's XP, while the persistent XP is updated and the game data
		// is saved to file on every call.
		cachedGameData.XPFromLevel += _xpToAdd;

		MainProcessLogic.instance.postBox.gameData.xp.addXp( _xpToAdd );
		GameDataFileWork ios = new GameDataFileWork();
		ios.SaveGameData( MainProcessLogic.instance.postBox.gameData );
	}

	InGameMenuElementsLogic cachedInGameMenuElementsLogic;
	public InGameMenuElementsLogic GetIngameMenuElementsLogic()
	{
		// Looked up lazily on first use and cached; if the component is missing, the lookup
		// repeats on later calls.
		if (null == cachedInGameMenuElementsLogic) 
		{
			cachedInGameMenuElementsLogic = MainProcessLogic.GetMainInGameCanvas().GetComponent<InGameMenuElementsLogic>();
		}

		return cachedInGameMenuElementsLogic;
	}

	private void OnDisable()
	{
		// Switches the resolution to level 2 when this component is disabled.
		resolutionSetter.SetResolution(2);
	}

	public enum GameState
	{
		running,
		loose,
		win
	}
	
	public enum  WhatToDoAchievement
	{
		none,
		DoKills,
		CompleteLevel,
		
		CompleteLevelLessThan20Left,
		CompleteLevelMoreThan80Left,
		
		CompleteLevelLessThanTime,
		DoHeadshots,
		ExplodeEnemy,
		ExplodeCars,
		KillFromHide,
		
		KillWithMG,
		KillWithGun,
		
		KillWithRLAtOneTime,
		KillWithGrenadeAtOneTime,
		KillWithCarAtOneTime,
		
		
		KillBoss,
		PaintGraffity,
		
	}

	public class Achievements
	{
		/// <summary>
		/// Progress per item; entries are created on first report, so items without a target are
		/// also counted.
		/// </summary>
		private Dictionary<WhatToDoAchievement, float> currentAchievements;
		private Dictionary<WhatToDoAchievement, float> targetAchievements;
		/// <summary>
		/// Has one false entry per targeted item from the constructor; entries flip to true once,
		/// which stops the callback from firing twice.
		/// </summary>
		private Dictionary<WhatToDoAchievement, bool> isAchievementComplete = new Dictionary<WhatToDoAchievement, bool>();
		public Action<WhatToDoAchievement> OnAchieveComplete;

		public WhatToDoAchievement[] GetTargetAchievements()
		{
			return targetAchievements.Keys.ToArray();
		}

		public float GetcurrentAchievementValue( WhatToDoAchievement _what )
		{
			if (currentAchievements.ContainsKey(_what)) 
			{
				return currentAchievements[_what];
			}

			return 0f;
		}

		public float GetTargetAchievementValue( WhatToDoAchievement _what )
		{
			if (targetAchievements.ContainsKey(_what)) 
			{
				return targetAchievements[_what];
			}

			return 0f;
		}

		private void DispayItemAchievement( WhatToDoAchievement _item )
		{
			string toDisplay = string.Empty;
			Color messageColor = Color.yellow;

			switch (_item)
			{
				case WhatToDoAchievement.DoHeadshots: 
				{
					toDisplay = "HEADSHOT!";
					messageColor = Defaults.OrangeColor;
				}
				break;
				case WhatToDoAchievement.KillFromHide: 
				{
					toDisplay = Localization.value("killfromhide", string.Empty); 
				}
				break;
			}

			if (false == string.IsNullOrEmpty(toDisplay))
			{
				OnScreenMessager.PopupMessage( toDisplay, messageColor );
			}

			OnScreenAchievementsRoot achieveRoot = MainProcessLogic.GetMainInGameCanvas().
				SearchHierarchyForChild("OnScreenAchievementsRoot" , true).GetComponent<OnScreenAchievementsRoot>();

			if (targetAchievements.ContainsKey(_item))
			{
				float target = targetAchievements[_item];
				float current = GetcurrentAchievementValue(_item);

				// Progress shown is capped at the target: current 7 with target 5 displays "5/5"
				// and marks the item as done.
				string string_achieveProgress = string.Format( "{0}/{1}", current > target ? target : current , target );

				achieveRoot.UpdateAchievement(_item, string_achieveProgress, target <= current);
			} 
		}

		public void SetcurrentAchievementValue( WhatToDoAchievement _item, float value )
		{
			// Items not yet counted, or targeted but incomplete, are checked against their target
			// after the store; completed or untargeted items that already have a value are simply
			// overwritten.
			if (false == currentAchievements.ContainsKey( _item) || (isAchievementComplete.ContainsKey(_item) && false == isAchievementComplete[_item])) 
			{
				currentAchievements[_item] = value;

				if (targetAchievements.ContainsKey(_item)) 
				{
					if (targetAchievements[_item] <= currentAchievements[_item]) 
					{
						isAchievementComplete[_item] = true;

						if (null != OnAchieveComplete)
						{
							OnAchieveComplete(_item);
						}
					}
				}
			}
			else
			{
				currentAchievements[_item] = value;
			}

			DispayItemAchievement( _item );
		}

		/// <summary>
		/// Unlike AddOneAchievement, this marks a targeted item complete on the first call
		/// regardless of how the count compares with the target, and it updates no display.
		/// </summary>
		public void CompleteAchievement( WhatToDoAchievement _item )
		{
			if (currentAchievements.ContainsKey(_item)) 
			{
				currentAchievements[_item]++;
			}
			else
			{
				currentAchievements.Add(_item, 1f);
			}

			if (targetAchievements.ContainsKey(_item)) 
			{
				if (isAchievementComplete.ContainsKey(_item) && (false == isAchievementComplete[_item])) 
				{
					isAchievementComplete[_item] = true;

					if (null != OnAchieveComplete)
					{
						OnAchieveComplete(_item);
					}
				}
			}
		}

		public void AddOneAchievement( WhatToDoAchievement _item )
		{
			if (currentAchievements.ContainsKey(_item)) 
			{
				currentAchievements[_item]++;
			}
			else
			{
				currentAchievements.Add(_item, 1f);
			}

			if (targetAchievements.ContainsKey(_item)) 
			{
				// With a target of 3 the callback fires on the third call; later calls keep
				// counting but do not fire again.
				if (targetAchievements[_item] <= currentAchievements[_item]) 
				{
					if (isAchievementComplete.ContainsKey(_item) && (false == isAchievementComplete[_item])) 
					{
						isAchievementComplete[_item] = true;

						if (null != OnAchieveComplete)
						{
							OnAchieveComplete(_item);
						}
					}
				}
			}

			DispayItemAchievement(_item);
		}
		
		public WhatToDoAchievement[] CheckAchievements()
		{
			// Only targeted items can appear, since isAchievementComplete holds keys only from the
			// target dictionary.
			var query = isAchievementComplete.Where(x => x.Value == true).Select(x => x.Key);
			
			return query.ToArray();
		}

		private void SetupAchievementVisualization( Dictionary<WhatToDoAchievement, float> _targetAchievements)
		{
			Transform achieveRoot = MainProcessLogic.GetMainInGameCanvas().SearchHierarchyForChild("OnScreenAchievementsRoot", true);

			if (null != achieveRoot)
			{
				achieveRoot.GetComponent<OnScreenAchievementsRoot>().SetupAchievementVisualization(_targetAchievements);
			}
		}

		public void DebugSetAchievements(Dictionary<WhatToDoAchievement, float> _currentAchievements, Dictionary<WhatToDoAchievement, float> _targetAchievements)
		{
			// Replaces both dictionaries but leaves isAchievementComplete as built from the
			// earlier targets.
			currentAchievements = _currentAchievements;
			targetAchievements = _targetAchievements;
		}

		public Achievements( Dictionary<WhatToDoAchievement, float> _targetAchievements, Action<WhatToDoAchievement> _action)
		{
			SetupAchievementVisualization( _targetAchievements );
			currentAchievements = new Dictionary<WhatToDoAchievement, float>();
			// Keeps a reference to the caller's dictionary, so LevelData.targetAchievements and
			// this object share one target table.
			this.targetAchievements = _targetAchievements;

			foreach (KeyValuePair<WhatToDoAchievement, float> pair in targetAchievements) 
			{
				isAchievementComplete.Add(pair.Key, false);	
			}

			OnAchieveComplete += _action;
		}
	}

	public class LevelData
	{
		public int difficultyLevel;
		public Dictionary<WhatToDoAchievement, float> targetAchievements;
	}
}
