using UnityEngine;

public class EnemyBodyIncrementer : MonoBehaviour
{
    
    /// <summary>
    /// Runs on every enable, so a foe that is disabled and enabled again adds to the count again.
    /// A foe enabled before the event manager builds its counter is counted by the counter itself.
    /// </summary>
    private void OnEnable()
    {
        var characterMain = GetComponent<CharacterMain>();
        
        if (characterMain.GetMyFraction() == Fraction.Foe && EventManager.Instance != null && EventManager.Instance.NpcBodyCounter != null)
        {
            EventManager.Instance.NpcBodyCounter.IncrementNeedToKillBodyCount();
        }
    }
}
