/*
 * Low-ammo indicator: a coroutine blinks the image while IsLowAmmo holds. A click while low opens
 * an ad-based ammo offer whose positive action grants free ammo and whose negative action does
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LowAmmo : MonoBehaviour, IPointerClickHandler
{
    private Image sprite;
    private IEnumerator blink;

    static System.Action tm;

    void OnEnable()
    {
        sprite = GetComponent<Image>();
        // Keeps this coroutine instance so OnDisable stops exactly the one that was started.
        blink = Blink();
        StartCoroutine(blink);
    }

    void OnDisable()
    {
        StopCoroutine(blink);
    }

    IEnumerator Blink()
    {
        while(true)
        {
            // When ammo is not low, the alpha is never raised, so the image stays invisible.
            if (IsLowAmmo())
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
            }

            yield return new WaitForSeconds(0.3f);
            // Every cycle ends transparent: 0.3 seconds visible, when low, then 0.3 seconds
            // hidden.
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void Start ()
    {
        sprite = GetComponent<Image>();
    }
	
	void Update ()
    {
		
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsLowAmmo())
        {
            System.Action actionPositive = Monetization.instance.FreeAmmoIncrementation;
            System.Action actionNegative = () => { return; };
            OffersPanels.instance.Show(OffersPanels.instance.container.ammoGrenadeOffer, AbstractOfferPanelRoot.OfferType.Ad, actionPositive, actionNegative);
        }
    }

    /// <summary>
    /// Low unless any slotted, non-throwing weapon has more total rounds than one clip. Example:
    /// clip 30, loaded 10, reserve 15 gives 25, which counts as low. With no slotted weapons the
    /// result is true. Any exception, such as no player yet, yields false.
    /// </summary>
    bool IsLowAmmo()
    {
        bool result = true;

        CharacterMain characterMain = null;
        List<Weapon.WeaponResource> wpnRsrcs = null;

        try
        {
            characterMain = MainController.instance.GetPlayer().GetComponent<CharacterMain>();
            wpnRsrcs = characterMain.characterWeaponsSet.weaponResources;
        }
        catch
        {
            return false;
        }

        try
        {
            foreach (var wpn in wpnRsrcs)
            {
                if (!wpn.isWeaponinSlot)
                    continue;

                Weapon.Abilities weaponAbilities = MainInGameLogic.GetInstance().mainvariables.weaponAbilitiesSet.GetAbilitiesByInGameName(wpn.inGameWeaponName);

                if (weaponAbilities.weaponCategory == WeaponObject.weaponCategory.throwWeapon)
                    continue;

                // A single weapon above one clip is enough to clear the warning.
                if (wpn.rounds + wpn.allHavingrounds > weaponAbilities.clipVol)
                {
                    result = false;
                }

            }
        }
        catch
        {
            return false;
        }

        return result;
    }
}
