/// <summary>
/// The level's hit impacts. MainInGameLogic creates one per level start and keeps it in a static
/// field; nothing else is read from it.
/// </summary>
public class Impacts
{
}
