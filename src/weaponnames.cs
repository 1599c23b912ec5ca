/// <summary>
/// The in-game weapon names. WeaponResourceSet keys its resources by these names in lower case,
/// e.g. GetWeaponResource("throwweapon"); the menu calls the thrown weapon "grenade"
/// (DataTransferGateway).
/// </summary>
public enum weaponnames
{
    gun,
    silencer,
    tes9,
    uzi,
    m16,
    ak47,
    rifle,
    shotgun,
    sniperrifle,
    throwweapon
}
