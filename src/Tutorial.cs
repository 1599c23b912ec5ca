/*
 * Runs the first-level tutorial as one coroutine. Each step shows a localized message, turns scene
 * objects on, and waits for the player to reach an arrow or for a set of cans to be destroyed.
 * Meanwhile Update keeps the player's health at or above half, their grenades at least one, and
 * their gun reserve at 100. Scene references sit in a Container checked in Start, and the tutorial
 * does not start if any is missing. A sniper rifle is granted for one step, and its previous state
 * is then restored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial: MonoBehaviour
{
    /// <summary>
    /// Backing field for playerCharacterMain, which fills it on first use.
    /// </summary>
    private CharacterMain _characterMain;
    /// <summary>
    /// Serializable so Unity stores these references with the component, and CheckMembers can
    /// verify them.
    /// </summary>
    [System.Serializable]
    public class Container : AbstractComponentContainer
    {
        public GameObject Arrow1;
        public GameObject[] cans1;
        public GameObject[] cans2;
        public GameObject[] cans3;
        public GameObject[] cans4;
        public GameObject  border1;
        public GameObject Arrow2;
        public GameObject border2;
        public GameObject[] bots;

    }

    public Container container;
    private IEnumerator tutorLogic;

    /// <summary>
    /// Looks up the player's CharacterMain once. Unity treats destroyed objects as null, so it is
    /// fetched again after the player object is destroyed.
    /// </summary>
    private CharacterMain playerCharacterMain
    {
        get
        {
            if (_characterMain == null)
            {
                _characterMain = MainController.instance.GetPlayer().GetComponent<CharacterMain>();
            }
            return _characterMain;
        }
    }

    
    // Use this for initialization
    void Start()
    {

        // An empty array counts as set, because only the array reference is checked for null.
        if (!container.CheckMembers())
        {
            Debug.LogError("No Compnent set in " + name);
            return;
        }

        tutorLogic = TutorLogic();
        StartCoroutine(tutorLogic);


    }

    /// <summary>
    /// These run every frame whatever tutorial step is active, so they keep the player from dying
    /// or running out of grenades and gun ammo.
    /// </summary>
    void Update()
    {
        CheckHealth();
        AddOneGrenade();
        FillAmmo();

    }

    void OnDisable()
    {
        // Clears the tutorial flag and restores the minimap button, even when the tutorial is left
        // before it finishes.
        MainProcessLogic.instance.tutorialRun = false;
        TurnMapButton(true);

        StopCoroutine(tutorLogic);
    }

    void OnEnable()
    {
        MainProcessLogic.instance.tutorialRun = true;
        // The first-session metric event is only sent while the session counter is below 2.
        if (MainProcessLogic.instance.userGameSession < 2)
        {
            ApplicationMetrica.FstSessionLogedEvent("First Session [step 7] Уровень 1 загружен");//7
        }

    }

    private IEnumerator TutorLogic()
    {

        MainProcessLogic.instance.GetComponent<AmbientAudio>().SetMusic(false);
		// Waits until the game logic exists and reports Initialized, and then until EventManager
		// and its body counter exist.
		yield return new WaitUntil(() => {
			if (MainInGameLogic.GetInstance () == null) {
				return false;
			}
			return MainInGameLogic.GetInstance ().Initialized;
		});
        yield return new WaitUntil(() =>
        {
            return EventManager.Instance != null && EventManager.Instance.NpcBodyCounter!= null;
        });
        MainProcessLogic.instance.GetComponent<AmbientAudio>().SetMusic(false);
        // The minimap button and the aim, weapon-change and grenade controls stay off until later
        // steps turn them back on.
        TurnMapButton(false);
        MainController.instance.SetControllerVisibleAndAvailable(MainController.ControllerType.Aim, false);
        MainController.instance.SetControllerVisibleAndAvailable(MainController.ControllerType.ChangeWeapon, false);
        MainController.instance.SetControllerVisibleAndAvailable(MainController.ControllerType.ThrowGrenade, false);

        yield return new WaitForSeconds(2f);
        OnScreenMessager.DialogueMessage(Localization.value("tutor1",string.Empty), false);

        playerCharacterMain.cachedCharacterController.characterMotor.InputWeapon(1, false);

        yield return new WaitForSeconds(1f);
        OnScreenMessager.DialogueMessage(Localization.value("tutor1_1", string.Empty), false);
        SetupAccuracy();

        container.Arrow1.SetActive(true);

        // The step advances once the player is within 1 unit of the arrow.
        yield return new WaitUntil(() =>
        {
            if ((playerCharacterMain.transform.position - container.Arrow1.transform.position).magnitude < 1f)
            {
                return true;
            }
            return false;
        });
        container.Arrow1.SetActive(false);
        SetGameObjects(container.cans1, true);
        OnScreenMessager.DialogueMessage(Localization.value("tutor2", string.Empty), false);


        // Destroyed objects compare equal to null in Unity, so this passes once every can in the
        // set has been destroyed. An empty array passes at once.
        yield return new WaitUntil(() =>
        {
            bool res = true;
            for (int i = 0; i < container.cans1.Length; i++)
            {
                if (container.cans1[i] != null)
                {
                    res = false;
                }
            }
            return res;
        });

        OnScreenMessager.DialogueMessage(Localization.value("tutor3", string.Empty), false);

        MainController.instance.SetControllerVisibleAndAvailable(MainController.ControllerType.Aim, true);
        SetGameObjects(container.cans2, true);



        yield return new WaitUntil(() =>
        {
            bool res = true;
            for (int i = 0; i < container.cans2.Length; i++)
            {
                if (container.cans2[i] != null)
                {
                    res = false;
                }
            }
            return res;
        });

        container.border1.SetActive(false);
        OnScreenMessager.DialogueMessage(Localization.value("tutor4", string.Empty), false);
        container.Arrow2.SetActive(true);



        if (playerCharacterMain.cachedCharacterController.characterMotor.IsAiming)
        {
            MainController.instance.ControllerValueChange(MainController.ControllerType.Aim, null);
        }

        yield return new WaitUntil(() =>
        {
            if ((playerCharacterMain.transform.position - container.Arrow2.transform.position).magnitude < 1f)
            {
                return true;
            }
            return false;
        });
        OnScreenMessager.CloseMessageBox();
        container.Arrow2.SetActive(false);
        OnScreenMessager.DialogueMessage(Localization.value("tutor5", string.Empty), false);

        SetGameObjects(container.cans3, true);
        container.border2.SetActive(true);

        yield return new WaitUntil(() =>
        {
            bool res = true;
            for (int i = 0; i < container.cans3.Length; i++)
            {
                if (container.cans3[i] != null)
                {
                    res = false;
                }
            }
            return res;
        });


        OnScreenMessager.CloseMessageBox();
        SetGameObjects(container.cans4, true);
        OnScreenMessager.DialogueMessage(Localization.value("tutor6", string.Empty), false);

        // The rifle's bought and in-slot flags and its total ammo (reserve plus loaded) are saved
        // before the rifle is granted with 400 reserve rounds.
        var wpset = playerCharacterMain.characterWeaponsSet;
        var wp = wpset.GetWeaponResource("sniperrifle");

        var bought = wp.isBought;
        var inSLot = wp.isWeaponinSlot;
        var ammo = wp.allHavingrounds + wp.rounds;

        wp.isBought = true;
        wp.isWeaponinSlot = true;
        wp.allHavingrounds = 400;
        playerCharacterMain.cachedCharacterController.TakeWeapon("sniperrifle");

        yield return new WaitUntil(() =>
        {
            bool res = true;
            for (int i = 0; i < container.cans4.Length; i++)
            {
                if (container.cans4[i] != null)
                {
                    res = false;
                }
            }
            return res;
        });

        // Restores the saved flags and puts the saved total back as reserve with nothing loaded.
        // The same total is then written to the cached game data.
        wp.isWeaponinSlot = inSLot;
        wp.isBought = bought;
        wp.allHavingrounds = ammo;
        wp.rounds = 0;

        var gameData = MainInGameLogic.GetInstance().cachedGameData;
        gameData.SetNewRoundsValue("sniperrifle", ammo);

        playerCharacterMain.cachedCharacterController.TakeWeapon("gun");

        container.border2.SetActive(false);
        OnScreenMessager.DialogueMessage(Localization.value("tutor7", string.Empty), false);

        // The final step turns on the bots and gives back the minimap button and the three
        // controls hidden at the start.
        SetGameObjects(container.bots,true);
        TurnMapButton(true);
		MainController.instance.SetControllerVisibleAndAvailable (MainController.ControllerType.Aim, true);
		MainController.instance.SetControllerVisibleAndAvailable (MainController.ControllerType.ChangeWeapon, true);
		MainController.instance.SetControllerVisibleAndAvailable (MainController.ControllerType.ThrowGrenade, true);

    }

    /// <summary>
    /// Alternates the joystick body nine times, 0.3 s apart, for about 2.7 s. It starts and ends
    /// with false. The joystick Image ignores pointer events until the loop ends.
    /// </summary>
    private IEnumerator BlinkJoystic()
    {
        var joyStickActive = false;


        var jcontolller = MainController.instance.GetControllerByType(MainController.ControllerType.JoysticPosition) as JoysticController;
        MainController.instance.GetControllerByType(MainController.ControllerType.JoysticPosition).GetComponent<Image>().raycastTarget = false;
        for (int i = 0; i < 9; i++)
        {
            jcontolller.TurnJoysticBody(joyStickActive);

            joyStickActive = !joyStickActive;
            yield return new WaitForSeconds(0.3f);
        }

        MainController.instance.GetControllerByType(MainController.ControllerType.JoysticPosition).GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// Looks for the "MinimapButton" child under the object named "Main". Any exception, such as
    /// "Main" not being found, is swallowed, so this call never throws.
    /// </summary>
    private void TurnMapButton(bool _state)
    {
        try
        {
            Image minimapButton = GameObject.Find("Main").transform
                                        .SearchHierarchyForChild("MinimapButton", true)
                                        .GetComponent<Image>();

            if (minimapButton == null)
            {
                Debug.LogError("No minimapButton here " + name);
                return;
            }

            minimapButton.raycastTarget = _state;
        }
        catch { }
    }

    void CheckHealth()
    {
        if (playerCharacterMain == null)
        {
            return;
        }

        // Health below half is raised to half. For example, with an initial 100, a health of 30
        // becomes 50.
        if (playerCharacterMain.characterHealth < playerCharacterMain.InitialCharacterHealth / 2)
        {
            playerCharacterMain.characterHealth = playerCharacterMain.InitialCharacterHealth / 2;
        }

    }


    /// <summary>
    /// If reserve plus loaded grenades drop below 1, the reserve is set to 1, and the throw button
    /// shows the reserve every frame. Exceptions are swallowed.
    /// </summary>
    void AddOneGrenade()
    {
        if (playerCharacterMain == null)
        {
            return;
        }

        try
        {
            var wp = playerCharacterMain.characterWeaponsSet.GetWeaponResource("throwweapon");
            if (wp != null)
            {
                if (wp.allHavingrounds + wp.rounds < 1)
                {
                    wp.allHavingrounds = 1;
                }
                var throwController = MainController.instance.GetController("Throw").GetComponent<ThrowController>();
                throwController.DisplayRounds(0, wp.allHavingrounds);
            }

        }
        catch { }; 

    }

    private bool lastBotsDead;

    public void BotsDead()
    {
        lastBotsDead = true;
        Debug.Log("Bots's dead");
    }

    /// <summary>
    /// Makes sure the joystick takes input again if the component is destroyed while BlinkJoystic
    /// has it turned off.
    /// </summary>
    void OnDestroy()
    {
        try
        {
            MainController.instance.GetControllerByType(MainController.ControllerType.JoysticPosition).GetComponent<Image>().raycastTarget = true;
        }
        catch { }

    }

    private void SetGameObjects(GameObject[] _objs, bool _state = true)
    {
        for (int i = 0; i < _objs.Length; i++)
        {
            _objs[i].SetActive(_state);
        }
    }


    /// <summary>
    /// The gun reserve is reset to 100 every frame. Exceptions, such as a player not being found
    /// yet, are swallowed.
    /// </summary>
    void FillAmmo()
    {
        try
        {
            var wp = playerCharacterMain.characterWeaponsSet.GetWeaponResource("gun");
            if (wp != null)
            {
                wp.allHavingrounds = 100;
            }
        }
        catch { };


    }


	void SetupAccuracy()
	{		
		playerCharacterMain.accuracy = 1.4f;
	}
}
