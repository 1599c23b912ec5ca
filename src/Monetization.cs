using System;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

/// <summary>
/// Shows ads through Appodeal and hands out what they pay for. An ad type is an Appodeal type: 3
/// an interstitial, 128 a non-skippable video, 131 either. The action given with an ad runs once,
/// when the video has been watched to the end or the interstitial has been closed.
/// </summary>
public class Monetization : MonoBehaviour, IInterstitialAdListener, INonSkippableVideoAdListener
{
    public static Monetization instance = null;

    /// <summary>
    /// Reasons to show a rewarded ad. The value is the Appodeal ad type shown.
    /// </summary>
    public enum AdPlacements
    {
        energyLoss = 128
    }

    private Action onAdFinished;
    private Action onAdFailed;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowAd(AdPlacements _placement, Action _onFinished)
    {
        ShowAd((int)_placement, _onFinished);
    }

    public void ShowAd(AdTypeShowLocation _location, Action _onFinished)
    {
        ShowAd((int)_location, _onFinished);
    }

    /// <summary>
    /// _onFailed (may be null) runs instead of _onFinished when no ad can be shown.
    /// </summary>
    public void ShowAd(int _adType, Action _onFinished, Action _onFailed = null)
    {
        onAdFinished = _onFinished;
        onAdFailed = _onFailed;
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setNonSkippableVideoCallbacks(this);
        if (!Appodeal.show(_adType))
        {
            AdFailed();
        }
    }

    /// <summary>
    /// The reward of the free ammo offer: every bought weapon of the player gets one more clip, up
    /// to its maximum, and one more grenade; the HUD then shows the new counts.
    /// </summary>
    public void FreeAmmoIncrementation()
    {
        CharacterMain characterMain = MainProcessLogic.GetPlayer().GetComponent<CharacterMain>();
        List<Weapon.WeaponResource> weaponResources = characterMain.characterWeaponsSet.weaponResources;
        foreach (Weapon.WeaponResource weaponResource in weaponResources)
        {
            Weapon.Abilities abilities = MainProcessLogic.instance.weaponAbilitiesSet.GetAbilitiesByInGameName(weaponResource.inGameWeaponName);
            if (abilities.weaponCategory == WeaponObject.weaponCategory.throwWeapon)
            {
                weaponResource.allHavingrounds += 1;
            }
            else if (weaponResource.isBought && weaponResource.rounds + weaponResource.allHavingrounds < abilities.maxAmmo)
            {
                int all = Mathf.Min(weaponResource.rounds + weaponResource.allHavingrounds + abilities.clipVol, abilities.maxAmmo);
                weaponResource.allHavingrounds = all - weaponResource.rounds;
            }
        }
        MainController.instance.RenewRoundsDiplaying();
    }

    /// <summary>
    /// Both actions are cleared before one runs, so an ad pays once.
    /// </summary>
    private void AdFinished()
    {
        Action action = onAdFinished;
        onAdFinished = null;
        onAdFailed = null;
        if (action != null)
        {
            action();
        }
    }

    private void AdFailed()
    {
        Action action = onAdFailed;
        onAdFinished = null;
        onAdFailed = null;
        if (action != null)
        {
            action();
        }
    }

    public void onInterstitialLoaded(bool isPrecache)
    {
    }

    public void onInterstitialShown()
    {
    }

    public void onInterstitialClosed()
    {
        AdFinished();
    }

    public void onNonSkippableVideoLoaded()
    {
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        AdFailed();
    }

    public void onNonSkippableVideoShown()
    {
    }

    public void onNonSkippableVideoFinished()
    {
        AdFinished();
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
    }
}
