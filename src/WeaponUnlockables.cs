/*
 * Filters weapons down to those unlocked at a given player level.
 */
using UnityEngine;
using System.Collections.Generic;


public class WeaponUnlockables : MonoBehaviour {	

	public void Start() {		
		
	}

	private void fillWeaponList() {					
	}

	public WeaponObject[] getCurrentUnlockedWeapons(WeaponObject[] list, int level) {

		List<WeaponObject> unlocked = new List<WeaponObject>();

		// Keeps the input order and includes weapons that unlock exactly at the level: level 5
		// keeps levelToUnlock 5 or lower. An empty list gives an empty array.
		foreach (WeaponObject weapon in list) {
			if (weapon.levelToUnlock <= level) {
				unlocked.Add(weapon);
			}
		}

		return unlocked.ToArray();	   	
	}	
}
