/*
 * Serializable bundle of per-weapon tuning values, with helpers that derive runtime numbers from
 * them.
 */
using UnityEngine;

namespace Weapon{
	[System.Serializable]
	public class Abilities {

		public string weaponIngameName;
		public string displayName;
		public float shotSpeed;
		public float damageMin;
		public float damageMax;
		public int clipVol;
		public int maxAmmo;
		public float accuracyNorm;
		public float accuracyAimed;
		public float autofireDistance;
		public float autofireDistanceAimed;
		public bool infiniteAmmo;
		public bool isDefaultWeapon;
		public float burstK;
		public float critChance;
		public int clipCost;
		public int softWeaponCost;
		public int hardWeaponCost;
		public WeaponObject.weaponCategory weaponCategory;
		public float recoilForce;
		public int bullits;
		public string buyType;
		public int levelToUnlock;
		public bool showInMarketScreen;
		public bool isNeedToManualFire;

		public Abilities(){
		}

		/// <summary>
		/// Rolls a fresh value on every read using Unity's float Random.Range, which may return
		/// either bound; damageMin 10 and damageMax 20 give anything from 10 to 20.
		/// </summary>
		public float damage{
			get { return UnityEngine.Random.Range(damageMin, damageMax); }
		}

		public float GetNormalAutoFireDistance(){
			return autofireDistance;
		}

		public float GetAimedAutoFireDistance(){
			return autofireDistanceAimed;
		}

		/// <summary>
		/// Seconds between shots derived from the rate: shotSpeed 4 gives 0.25, and a shotSpeed of
		/// 0 gives float infinity rather than an exception.
		/// </summary>
		public float GetAutoFireTimeThreshHold(){
			return 1f / shotSpeed;
		}
	}
}
