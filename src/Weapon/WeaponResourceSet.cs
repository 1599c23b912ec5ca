/*
 * Keeps weapon resources in a list plus a dictionary keyed by the lowercased wtypeName enum name,
 * for case-insensitive lookup by that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Weapon {

	public class WeaponResourceSet {

		public List<WeaponResource> weaponResources;

		private Dictionary<string,WeaponResource> cachedResources; //optimization
	
		public WeaponResourceSet() {
			weaponResources = new List<WeaponResource>();
			cachedResources = new Dictionary<string,WeaponResource>();
		}

		/// <summary>
		/// Any failure, including an unknown name or a null argument, returns null instead of
		/// throwing.
		/// </summary>
		public WeaponResource GetWeaponResource(String _name){
			try{
			return this.cachedResources[_name.ToLower()];
			}catch{
				return null;
			}
		}

		public void Add(WeaponResource _resource){
			weaponResources.Add(_resource);
			cachedResources.Add(_resource.wtypeName.ToString().ToLower(),_resource);
		}
	}
}
