/*
 * Spawns hired allies once the game and player are ready, and tracks their deaths. Start builds
 * one death callback per team slot and starts InitProcess. InitProcess polls every 0.1 real
 * seconds until MainProcessLogic is ready and the player exists, then calls Initialization. For
 * each HIRED slot, Initialization instantiates a prefab at the matching child's position and hooks
 * that slot's callback. A death marks the slot WOUNDED in the cached game data, and
 * ReturnAliveGangCount counts the slots that still hold an object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllySpawner : MonoBehaviour
{
    public GameObject[] alliesPrefabs;
    /// <summary>
    /// Indexed by team slot; a slot stays null unless that slot was spawned.
    /// </summary>
    GameObject[] allies = new GameObject[3];

    private Vector3[] bornPosition;
    Action[] teamKilled;

    void Start()
    {
        teamKilled = new Action[3];
        for (int i = 0; i < teamKilled.Length; i++)
        {
            // Each lambda needs its own copy, because capturing i directly would give all three
            // callbacks the final value 3.
            int cloNum = i;
            teamKilled[cloNum] = () => AllyIsKilled(cloNum);
        }

        DestroyDebugComponents();
        StartCoroutine(InitProcess());
    }

    void DebugMethode()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator InitProcess()
    {
        while (!MainProcessLogic.instance.IsGameProcessReady())
            yield return new WaitForSecondsRealtime(0.1f);

        while (MainProcessLogic.GetPlayer(false) == null)
            yield return new WaitForSecondsRealtime(0.1f);

        Initialization();
    }

    void Initialization()
    {
        DebugMethode();
        GameObject _Player = MainProcessLogic.GetPlayer(false);

        int[] team = MainProcessLogic.instance.postBox.gameData.team;
        for (int i = 0; i < team.Length; i++)
        {
            // Only HIRED slots spawn; slot i takes child i's position and alliesPrefabs[i] as its
            // prefab.
            if (team[i] != (int)GameLogicSettings.teamState.HIRED)
                continue;
            Vector3 alliePosition = transform.GetChild(i).position;
            GameObject ally = Instantiate(alliesPrefabs[i], alliePosition, Quaternion.identity);

            ally.GetComponent<MobAI>().globalDefendOrFollowTarget = _Player.transform;
            allies[i] = ally;
            allies[i].GetComponent<RootCharacterController>().OnDie += teamKilled[i];
        }
    }

    void AllyIsKilled(int _index)
    {
        Debug.Log(string.Format("Ally dead {0} are left", MainInGameLogic.GetInstance().cachedGameData.gangSelected), true);
        MainInGameLogic.GetInstance().cachedGameData.team[_index] = (int)GameLogicSettings.teamState.WOUNDED;
    }

    void DestroyDebugComponents()
    {
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.GetChild(0) != null)
                Destroy(child.GetChild(0).gameObject);
            if (child.GetComponent<MeshRenderer>() != null)
                Destroy(child.GetComponent<MeshRenderer>());
            if (child.GetComponent<MeshFilter>() != null)
                Destroy(child.GetComponent<MeshFilter>());
        }
    }

    public int ReturnAliveGangCount()
    {
        int maxgang = allies.Length;
        int counter = 0;
        for (int i = 0; i < maxgang; i++)
        {
            // In Unity a destroyed object compares equal to null, so destroyed allies drop out of
            // the count.
            if (allies[i] != null)
                counter++;
        }
        return counter;
    }
}
