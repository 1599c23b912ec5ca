/*
 * Maps weapon names between their game and menu forms with one fixed table, in either direction.
 */
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Этот класс создан для преобразования данных между меню и игрой.
/// </summary>
public class DataTransferGateway
{
    public enum TransferDirection
    {
        MenuToGame,
        GameToMenu
    };

    /// <summary>
    /// Преобразование названия оружия в игровое и обратно
    /// </summary>
    /// <param name="_inputName"></param>
    /// <param name="_dir"></param>
    /// <returns></returns>
    public static string WeaponNameTransfer(string _inputName, TransferDirection _dir)
    {
        // Matching ignores case because the input is lowered first; a null name throws here.
        string _name = _inputName.ToLower();
        var resultArray = new Dictionary<string, string>
        () { 
            { "gun", "gun" }, 
            {"silencer","silencer" },
            {"tes9","tes9"},
            {"uzi","uzi"},
            {"m16","m16"},
            {"ak47","ak47"},
            {"rifle","rifle"},
            {"sniperrifle","sniperrifle"},
            {"shotgun","shotgun"},
            {"throwweapon","grenade"},
            {"rocketlauncher","rocketlauncher"}
        };
        // GameToMenu looks the name up as a key, so "ThrowWeapon" becomes "grenade". An unknown
        // name is logged through Debug.LogError, which also pauses the editor, and returns null.
        if (_dir == TransferDirection.GameToMenu) 
        {
            if (!resultArray.ContainsKey(_name))
            {
                Debug.LogError("No such weapon name " + _name);
                return null;
            }
            return resultArray[_name];
        }
        else
        {
            if (!resultArray.ContainsValue(_name))
            {
                Debug.LogError("No such weapon name " + _name);
                return null;
            }

            // MenuToGame searches the values and returns the first matching key, so "grenade"
            // gives "throwweapon". Every other listed name maps to itself.
            string newName = resultArray.Where(curecord => curecord.Value == _name).Select(curecord => curecord.Key).ToArray().First();
            if (newName == null)
            {
                Debug.LogError("No such weapon name " + _name);
                return null;
            }
            return newName;
        }
    }
}
