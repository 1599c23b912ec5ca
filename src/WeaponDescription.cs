using UnityEngine;

/// <summary>
/// One entry of a character's weapon set: the in-game weapon name and the weapon object that
/// WeaponMotorBornDestroy created for it (null until it is taken).
/// </summary>
[System.Serializable]
public class WeaponDescription
{
    public string inGameWeaponName;
    public GameObject Item;
}
