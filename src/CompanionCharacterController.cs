/*
 * Knocks a companion unconscious instead of killing it. A startup coroutine waits for the game
 * logic and CharacterMain to be ready, then stores the scaled initial health that Die passes on as
 * the revive health.
 */
using System.Collections;
using UnityEngine;

public class CompanionCharacterController : RootCharacterController
{
    private float startHealth;

    protected override void Start()
    {
        base.Start();
        StartCoroutine(StartProcess());
    }

    private IEnumerator StartProcess()
    {
        yield return new WaitWhile(() => MainInGameLogic.GetInstance() == null);

        var charMainComp = GetComponent<CharacterMain>();

        while (!charMainComp.amIInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }
        startHealth = MainInGameLogic.GetInstance().HealthLevelMultiplier(charMainComp.InitialCharacterHealth);
    }
    protected override void Update()
    {
        base.Update();
    }

    public override void Die()
    {
        // Only an active companion can be knocked out, so repeated calls while inactive do
        // nothing.
        if (characterState != CharacterStates.Active)
        {
            return;
        }
        TurnRegDoll(true);
        SetPlayerState(CharacterStates.Inactive);
        StartCoroutine(InactiveAction(GameLogicSettings.CompanionUnconsciousDelay, startHealth));
    }


    public override IEnumerator InactiveAction(float persDeadDelay, float reviveHealth)
    {
        EventManager.Invoke(new EventManager.SimpleEvent(EventManager.SimpleEvent.EventType.CompanionUnconscious,
            gameObject, string.Empty));
        // The base routine runs as its own coroutine, so this one finishes after 0.1 seconds while
        // revival continues.
        StartCoroutine(base.InactiveAction(persDeadDelay, reviveHealth));
        yield return new WaitForSeconds(0.1f);
    }
}
