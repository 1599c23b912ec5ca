/*
 * Exposes serialized audio clips for main-menu actions such as clicks and purchases.
 */
using UnityEngine;

public class MainMenuSounds : MonoBehaviour {

    public AudioClip Click, EnergyGain, LevelUp, OpenCase, GainReward, BackButton, RestoreSettings, GunBuySecondary, GunBuyMain, GunBuySpecial, BuyAmmo, ModalWindow;
	public AudioClip BuyGrenade;

}
