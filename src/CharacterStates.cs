/// <summary>
/// Character states; I_ThisObjCanGetDamage.GetCurrentCharacterState returns one of these.
/// </summary>
public enum CharacterStates
{
    Active,
    Inactive,
    Dead
}
