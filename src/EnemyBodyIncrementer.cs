using UnityEngine;

public class EnemyBodyIncrementer : MonoBehaviour
{
    
    /// <summary>
    /// Runs on every enable, so a foe that is disabled and enabled again adds to the count again.
    /// </summary>
    private void OnEnable()
    {
        var characterMain = GetComponent<CharacterMain>();
        
        if (characterMain.GetMyFraction() == Fraction.Foe)
        {
            EventManager.Instance.NpcBodyCounter.IncrementNeedToKillBodyCount();
        }
    }
}
