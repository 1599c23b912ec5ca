/// <summary>
/// Trigger categories, returned by I_GetObjectTriggerType.GetTriggerType.
/// </summary>
public enum ObjectTriggerType
{
    none,
    MainHero,
    Friendly,
    Neutral,
    Foe,
    FriendlyProjectile,
    EnemyProjectile
}
