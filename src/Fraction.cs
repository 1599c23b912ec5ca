/// <summary>
/// Sides an object belongs to, as returned by I_ThisObjCanGetDamage.GetMyFraction.
/// </summary>
public enum Fraction {
    Friendly,
    Foe,
    Neutral,
    All,
    none
}
