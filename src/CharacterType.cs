/// <summary>
/// Distinguishes the player's main hero from non-player characters.
/// </summary>
public enum CharacterType
{
    MainHero,
    NPC
}
