/// <summary>
/// The event zone on a ScenarioManager's object: its waves wait until the zone is activated
/// (IsEventActivated).
/// </summary>
public class NewWaveEventTrigger : EventTrigger
{
}
