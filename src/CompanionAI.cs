/*
 * Keeps a companion bot tied to the player. Every 0.5–1.5 seconds it sets the player's transform
 * as the MobAI defend/follow target if none is set, and otherwise copies the defend distance into
 * the move-target distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(MobAI))]
public class CompanionAI : MonoBehaviour
{
    MobAI mobAI;

    void Start()
    {
        mobAI = GetComponent<MobAI>();
        StartCoroutine(SearchForMH());
    }

    IEnumerator SearchForMH()
    {
        while (true)
        {
            if (mobAI.globalDefendOrFollowTarget == null)
            {
                // Any exception, such as no player existing yet, is swallowed and the lookup is
                // retried on the next loop.
                try
                {
                    mobAI.globalDefendOrFollowTarget = MainController.instance.GetPlayer().transform;
                }
                catch
                {
                }
            }
            else
            {
                mobAI.minDistanceTocloseMoveTarget = mobAI.minDistanceFromDefendTarget;
            }

            float delay = Random.Range(.5f, 1.5f);
            yield return new WaitForSeconds(delay);
        }

    }




}
