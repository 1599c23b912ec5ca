// The levels' waves, enemies, companions, cans, tutorials and comics: WavesContent, called by Scenes.Level.cs. The
// player stands at the origin looking along +z; spawn points lie out of the camera's view (more than its field of
// view off its forward), on the side away from the level's cover box.
using System;
using System.Collections.Generic;
using ThirdPersonCover;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
	static void WavesContent(string levelName)
	{
		// The results panel's tutorial step (it acts only in the tutorial run).
		((GameObject)levelResources.GetResourceItemAsObject("gui/panels/LevelCompletePanel")).AddComponent<LevelCompletePanelTutorial>();
		Allies();
		if (levelName == "level_1001")
		{
			FirstLevelTutorial();
			Comics();
			return;
		}
		GameObject foe = Bot("foe", Fraction.Foe, typeof(RootCharacterController));
		ScenarioManager waves = Waves("Waves", foe, new Vector3(-20f, 0f, -8f), new Vector3(-12f, 0f, -18f), new Vector3(0f, 0f, -20f));
		if (levelName == "level_1002")
			SecondLevelTutorial();
		else
		{
			// The second scenario waits for its zone, which the end of the first one's waves activates; its bots are born
			// at its two points in turn, and each of its waves ends once its bots are born.
			ScenarioManager waves2 = Waves("Waves2", foe, new Vector3(-25f, 0f, -12f), new Vector3(-5f, 0f, -25f));
			waves2.waitForKillAll = false;
			waves2.Waves.ForEach(wave => wave.SpawnPointsInOrder = true);
			NewWaveEventTrigger trigger = waves2.gameObject.AddComponent<NewWaveEventTrigger>();
			waves.endWavesEvent.AddListener(sender => trigger.Activate());
		}
	}

	/// <summary>A bot prefab: a foe or a companion that walks with its agent, aims through its view and shoots a gun;
	/// its head is a collider of its own (headshots).</summary>
	static GameObject Bot(string name, Fraction fraction, Type controller)
	{
		GameObject bot = StandIn.NewPrefab(name);
		CharacterMain main = bot.AddComponent<CharacterMain>();
		main.myType = CharacterType.NPC;
		main.myFraction = fraction;
		main.InitialCharacterHealth = 60f;
		main.accuracy = 0.3f;
		CharacterMotor motor = bot.AddComponent<CharacterMotor>();
		bot.AddComponent<NavMeshAgent>();
		((RootCharacterController)bot.AddComponent(controller)).weaponSet = new[] { new WeaponDescription { inGameWeaponName = "gun" } };
		bot.AddComponent<MobAI>().fireInterval = 1.5f;
		BoxCollider body = bot.AddComponent<BoxCollider>();
		body.center = new Vector3(0f, 0.8f, 0f);
		body.size = new Vector3(0.8f, 1.6f, 0.8f);
		GameObject head = Child(bot, "Head");
		head.transform.localPosition = new Vector3(0f, 1.8f, 0f);
		head.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		head.AddComponent<TurnMyCollider>();
		Child(bot, "BotView").AddComponent<BotViewController>().Target = motor;
		return bot;
	}

	/// <summary>A scenario of two waves of three bots, born one by one at the given spawn points.</summary>
	static ScenarioManager Waves(string name, GameObject bot, params Vector3[] points)
	{
		return Root(name, root =>
		{
			ScenarioManager scenario = root.GetComponent<ScenarioManager>();
			scenario.activateOnDifficultyLevel = new[] { true, true, true };
			List<GameObject> spawnPoints = new List<GameObject>();
			for (int i = 0; i < points.Length; i++)
			{
				GameObject point = Child(root, "SpawnPoint" + i);
				point.transform.position = points[i];
				point.AddComponent<SpawnPointScript>();
				spawnPoints.Add(point);
			}
			scenario.Waves = new List<ScenarioManager.Wave>();
			for (int i = 0; i < 2; i++)
				scenario.Waves.Add(new ScenarioManager.Wave { spawnPoints = spawnPoints, BotsType = bot, botsCount = 3, pauseBeforeStartWave = 1f, delayBetweenSpawns = 3f, pauseAfterWave = 3f, onStartWaveAction = new ScenarioManager.ScenarioEvent() });
		}, typeof(ScenarioManager)).GetComponent<ScenarioManager>();
	}

	/// <summary>The gang: a companion for each team member, born at the spawner's child markers.</summary>
	static void Allies()
	{
		GameObject companion = Bot("companion", Fraction.Friendly, typeof(CompanionCharacterController));
		companion.AddComponent<CompanionAI>();
		Root("AllySpawner", root =>
		{
			root.GetComponent<AllySpawner>().alliesPrefabs = new[] { companion, companion, companion };
			for (int i = 0; i < 3; i++)
			{
				GameObject marker = Child(root, "AllyMarker" + i);
				marker.transform.position = new Vector3(i * 2f - 2f, 0f, -2f);
				Child(marker, "Mesh");
			}
		}, typeof(AllySpawner));
	}

	/// <summary>The second level's graffiti tutorial: markers to walk into, each with a wall to paint beside it.</summary>
	static void SecondLevelTutorial()
	{
		Root("Tutorial2ndLevel", root =>
		{
			Vector3[] places = { new Vector3(6f, 0f, 6f), new Vector3(-6f, 0f, 6f) };
			Tutorial2ndLevel.Container container = new Tutorial2ndLevel.Container { marker = new GameObject[places.Length], graffity = new GraffityObject[places.Length] };
			for (int i = 0; i < places.Length; i++)
			{
				container.marker[i] = Child(root, "MoveMarker" + i);
				container.marker[i].transform.position = places[i];
				container.marker[i].AddComponent<MoveMarker>();
				container.marker[i].SetActive(false);
				container.graffity[i] = Child(root, "GraffityObject" + i).AddComponent<GraffityObject>();
				container.graffity[i].transform.position = places[i] + new Vector3(0f, 1f, 1f);
			}
			root.GetComponent<Tutorial2ndLevel>().container = container;
		}, typeof(Tutorial2ndLevel));
	}

	/// <summary>The first level's tutorial: two arrows to walk to, four groups of cans to shoot (the last far off, for
	/// the sniper rifle), the borders, and two foes that come at the end.</summary>
	static void FirstLevelTutorial()
	{
		Tutorial.Container container = new Tutorial.Container
		{
			cans1 = Cans(new Vector3(-1f, 1f, 15f), new Vector3(1f, 1f, 15f)),
			cans2 = Cans(new Vector3(0f, 1f, 25f)),
			cans3 = Cans(new Vector3(-2f, 1f, 22f), new Vector3(2f, 1f, 22f)),
			cans4 = Cans(new Vector3(0f, 1f, 75f)),
			bots = new GameObject[2],
		};
		GameObject foe = Bot("foe", Fraction.Foe, typeof(RootCharacterController));
		for (int i = 0; i < container.bots.Length; i++)
		{
			container.bots[i] = UnityEngine.Object.Instantiate(foe, new Vector3(i * 4f - 2f, 0f, 30f), Quaternion.Euler(0f, 180f, 0f));
			container.bots[i].AddComponent<EnemyBodyIncrementer>();
			container.bots[i].SetActive(false);
		}
		Root("Tutorial", root =>
		{
			container.Arrow1 = Marker(root, "Arrow1", new Vector3(0f, 0f, 5f));
			container.Arrow2 = Marker(root, "Arrow2", new Vector3(0f, 0f, 12f));
			container.border1 = Child(root, "border1");
			container.border2 = Marker(root, "border2", new Vector3(0f, 0f, 14f));
			root.GetComponent<Tutorial>().container = container;
		}, typeof(Tutorial));
	}

	static GameObject Marker(GameObject parent, string name, Vector3 position)
	{
		GameObject marker = Child(parent, name);
		marker.transform.position = position;
		marker.SetActive(false);
		return marker;
	}

	/// <summary>Cans, each a root of its own (a damageable object is known by its root), hidden until their stage.</summary>
	static GameObject[] Cans(params Vector3[] positions)
	{
		GameObject[] cans = new GameObject[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			cans[i] = new GameObject("Can");
			cans[i].SetActive(false);
			cans[i].transform.position = positions[i];
			cans[i].transform.localScale = new Vector3(0.5f, 0.8f, 0.5f);
			cans[i].AddComponent<Rigidbody>();
			cans[i].AddComponent<BoxCollider>();
			cans[i].AddComponent<Can>();
		}
		return cans;
	}

	/// <summary>The intro comics: two pages of dialogue lines in a scroll, next and play buttons, its own camera; the
	/// in-game camera and canvas are switched off meanwhile.</summary>
	static void Comics()
	{
		GameObject inGameCamera = null;
		foreach (ThirdPersonCamera camera in UnityEngine.Object.FindObjectsOfType<ThirdPersonCamera>())
			if (camera.GetType() == typeof(ThirdPersonCamera))
				inGameCamera = camera.gameObject;
		Root("Comics", root =>
		{
			ComicsEnabler enabler = root.GetComponent<ComicsEnabler>();
			enabler.inGameCamera = inGameCamera;
			enabler.comicsCamera = Child(root, "ComicsCamera");
			enabler.comicsCamera.AddComponent<Camera>();
			enabler.comicsCamera.SetActive(false);
			GameObject canvas = Child(root, "ComicsCanvas");
			canvas.AddComponent<IntroObject>();
			PageAnimationController controller = canvas.AddComponent<PageAnimationController>();
			controller.hScroll = controller.horizontalScroll = Child(canvas, "Pages").AddComponent<HorizontalScrollSnap>();
			controller.nextButton = OnClick(Child(canvas, "NextButton").AddComponent<Button>(), controller, "nextButtonClicked").gameObject;
			controller.playButton = OnClick(Child(canvas, "PlayButton").AddComponent<Button>(), enabler, "PlayButtonClicked").gameObject;
			OnClick(Child(canvas, "SkipButton").AddComponent<Button>(), enabler, "SkipComics");
			string[][] lines = { new[] { "comics1_1", "comics1_2" }, new[] { "comics2_1", "comics2_2" } };
			controller.backgrounds = new Animator[lines.Length];
			controller.foregrounds = new Animator[lines.Length];
			for (int i = 0; i < lines.Length; i++)
			{
				GameObject page = Child(controller.hScroll.gameObject, "Page" + i);
				ComicsPage comicsPage = page.AddComponent<ComicsPage>();
				comicsPage.keys = lines[i];
				comicsPage.dialogLabel = Child(page, "DialogLabel").AddComponent<Text>();
				comicsPage.controller = controller;
				comicsPage.animatedLayers = new[] { Child(page, "Layer") };
				comicsPage.clickAnimatedObjects = new GameObject[0];
				controller.backgrounds[i] = Child(page, "Background").AddComponent<Animator>();
				controller.foregrounds[i] = Child(page, "Foreground").AddComponent<Animator>();
			}
			enabler.comicsCanvas = canvas;
			canvas.SetActive(false);
		}, typeof(ComicsEnabler));
	}
}
