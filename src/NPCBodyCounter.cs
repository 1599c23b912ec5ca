/*
 * Counts the hostile characters that must die to end the level and reports progress. The
 * constructor adds the foes already in the scene to the foes that active ScenarioManager objects
 * report for their waves, and IncrementNeedToKillBodyCount can raise that target later. OnNPCDeath
 * counts each foe death, shows messages when 10 and 5 foes remain, ends the game once deaths reach
 * the target and stores progress rounded down to 5%.
 */
using UnityEngine;

public class NPCBodyCounter {
    private int _startNPCCount;
    private int StartNPCCount
    {
        get { return _startNPCCount; }
        set
        {
            _startNPCCount = value;
            Debug.Log("Adds now is " + _startNPCCount);
        }
    }
    private int deadNPCCount;

	public NPCBodyCounter () {
        deadNPCCount = 0;
        StartNPCCount = CalculateNPCOnScene();
        StartNPCCount += CalculateNPCInWaves();
        Debug.Log("need To kill " + StartNPCCount);
    }

    public void OnNPCDeath(GameObject npc)
    {
        if (npc.GetComponent<CharacterMain>().GetMyFraction() ==Fraction.Foe)
        {
            deadNPCCount++;
            // For example, with a target of 30 this message shows on the 20th death.
            if (StartNPCCount - deadNPCCount == 10)
                OnScreenMessager.PopupMessage("10 enemies left", Color.yellow);

            if (StartNPCCount - deadNPCCount == 5)
                OnScreenMessager.PopupMessage("5 enemies left", Color.yellow);

            // Because of <=, any foe death after the target is reached calls EndOfGame again.
            if (StartNPCCount <= deadNPCCount)
                EndOfGame();

            float deadShare = (float)deadNPCCount / (float)StartNPCCount;

            // Rounds down to a multiple of 5. For example, 7 deaths out of 30 is 23.3%, which
            // becomes 20.
            int result = ((int)((deadShare * 100f) / 5)) * 5;// Каждые 5% - Событие

            MainInGameLogic.GetInstance().mainvariables.progressPercent = result;
        }
    }
	
	int CalculateNPCOnScene()
    {
        int result = 0;
        CharacterMain[] allCharacters = Object.FindObjectsOfType(typeof(CharacterMain)) as CharacterMain[];

        foreach(CharacterMain npc in allCharacters)
        if(npc.GetMyFraction() ==Fraction.Foe) result++;

        return result;
    }

    int CalculateNPCInWaves()
    {
        int result = 0;
        ScenarioManager[] allScenarios = Object.FindObjectsOfType(typeof(ScenarioManager)) as ScenarioManager[];

        foreach(ScenarioManager stage in allScenarios)
        {
            if (stage.gameObject.activeInHierarchy)
                result += stage.GetBotsCount(Fraction.Foe);
        }

        return result;
    }

    void EndOfGame()
    {
        MainInGameLogic.GetInstance().lastShotCamera.Activate();
        MainInGameLogic.GetInstance().AllEnemiesDead();

        Debug.Log("Killed All enemies", true);
    }

    public void IncrementNeedToKillBodyCount(int plus = 1)
    {
        StartNPCCount += plus;
    }
}
