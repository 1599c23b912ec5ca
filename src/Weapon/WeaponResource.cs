using UnityEngine;

namespace Weapon{
	/// <summary>
	/// A bought weapon and its ammo state, looked up by wtypeName through WeaponResourceSet.
	/// </summary>
	public class WeaponResource {
		//weapons excluding throwweapon is excluded because throwweapon is special case

		public weaponnames wtypeName;

		//when we equip an weapon, we generally search for a weapon by name like akm, m40a3 etc to
		//activate or deactivate them by using findmodel

		public string inGameWeaponName;//choose from weaponabilities -> display name

		public string menuWeaponName; 

		public bool isBought;//used for kind of weapons which are bought in shop //coins or dollors
		public bool isWeaponinSlot;//izi kit weapons //1=candelight, primary weapons etc
		public bool isHaveAbilities; //need to have abilities present to buy or equip a weapon
		
		private int _rounds; // rounds or magzinies yet to be fired off
		private int _allHavingRounds; //when bullets fired, subtract 1

		public WeaponResource(){
		}

		public int rounds {
			get { return _rounds; }
			set { _rounds = value; }
		}

		public int allHavingrounds{
			get {return _allHavingRounds; }
			set { _allHavingRounds = value; }
		}
		
		//give true if everything is correct.
		public bool IsWeaponCanBeUsed(){
			// The thrown weapon ignores bought and slot flags; it is usable while clip plus
			// reserve is above zero, e.g. 0 + 1.
			if(inGameWeaponName.ToLower() == "throwweapon") return isHaveAbilities && (allHavingrounds+rounds)>0; //safecheck
			return isBought && isWeaponinSlot && isHaveAbilities && ((allHavingrounds+rounds) > 0);
		}

		public bool isInfintyRounds{
			get {
				// The abilities are looked up again on every read, so a change in the abilities
				// set shows up at once.
				var abilities = MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName (this.inGameWeaponName, null);
				return abilities.infiniteAmmo;
			}
		}		
	}
}
