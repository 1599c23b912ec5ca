/// <summary>
/// Reports which ObjectTriggerType an object counts as for triggers.
/// </summary>
public interface I_GetObjectTriggerType
{
    ObjectTriggerType GetTriggerType();
}
