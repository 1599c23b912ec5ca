using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's shared state, made by MainInGameLogic at level start.
/// </summary>
public class MainVariables
{
    /// <summary>
    /// Every object that can take a hit, keyed by its root object (cans, characters); AutoFire and
    /// the weapons look targets up here.
    /// </summary>
    public Dictionary<GameObject, I_ThisObjCanGetDamage> destroyableObjects = new Dictionary<GameObject, I_ThisObjCanGetDamage>();

    /// <summary>
    /// Share of the foes killed, in steps of 5 (NPCBodyCounter); above 50 the player may revive.
    /// </summary>
    public int progressPercent;

    public Weapon.WeaponAbilitiesSet weaponAbilitiesSet
    {
        get { return MainProcessLogic.instance.weaponAbilitiesSet; }
    }
}
