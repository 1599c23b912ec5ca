using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Weapon {

	/// <summary>
	/// Abilities of every weapon, read from an XML TextAsset in Resources. In-game names are the
	/// menu names, except the grenade ("grenade" in the menu, "throwweapon" in the game).
	/// </summary>
	public class WeaponAbilitiesSet {

		public List<Abilities> weaponAbilities = new List<Abilities>();

		public static WeaponAbilitiesSet Load(string _resourceName) {
			TextAsset asset = Resources.Load(_resourceName) as TextAsset;
			XmlSerializer formatter = new XmlSerializer(typeof(WeaponAbilitiesSet));

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.DtdProcessing = DtdProcessing.Ignore;
			readerSettings.XmlResolver = null;

			using (XmlReader reader = XmlReader.Create(new StringReader(asset.text), readerSettings)) {
				return (WeaponAbilitiesSet)formatter.Deserialize(reader);
			}
		}

		/// <summary>
		/// Case is ignored. A missing name returns null and reports through onError, or logs an
		/// error when no handler is given.
		/// </summary>
		public Abilities GetAbilitiesByInGameName(string _name, Action<string> onError = null) {
			foreach (Abilities abilities in weaponAbilities) {
				if (abilities.weaponIngameName.ToLower() == _name.ToLower()) {
					return abilities;
				}
			}
			string error = "No weapon abilities for " + _name;
			if (onError != null) {
				onError(error);
			} else {
				Debug.LogError(error);
			}
			return null;
		}

		public Abilities GetAbilitiesByMenuName(string _name) {
			return GetAbilitiesByInGameName(DataTransferGateway.WeaponNameTransfer(_name, DataTransferGateway.TransferDirection.MenuToGame));
		}
	}
}
