/*
 * Weapon details panel. InitVisualization sets which ammo, ownership and lock widgets are visible
 * for one weapon and fills the unlock-level text. Ammo buying and the ammo count appear only for a
 * bought weapon without infinite ammo, the infinite-ammo icon only for a bought weapon with it,
 * the check mark for any bought weapon, and the block panel while the player's level is below the
 * weapon's unlock level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WeaponDetailsPanelRoot : AbstractMainMenuPanelRoot
{
    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public Button BuyAmmoButton;
        public GameObject ammoCountText;
        public GameObject infiniteAmmoIcon;
        public Text willbeWillBeAvailableOnLevelText;
        public GameObject blockPanel;
        public GameObject checkMark;
        public GameObject ammoImage;
    }
    
    public Container container;
    
    public override void Show()
    {
        base.Show();
        MainMenuView.instance.ShowTopPanel(true);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void InitVisualization(WeaponObject _weaponObject)
    {
        bool isBought = _weaponObject.bought;
        bool isInfiniteAmmo = _weaponObject.isInfiniteAmmo;

        container.BuyAmmoButton.gameObject.SetActive(isBought && !isInfiniteAmmo);
        container.ammoCountText.SetActive(isBought && !isInfiniteAmmo);
        // The ammo image follows canToBuyAmmo alone, independent of whether the weapon is bought.
        container.ammoImage.SetActive(_weaponObject.canToBuyAmmo);
        
        container.infiniteAmmoIcon.SetActive(isBought && isInfiniteAmmo);

        container.checkMark.SetActive(isBought);

        int _userLevel = MainMenuView.instance.presenter.getGameData().xp.getCurrentLevel();
        
        // The comparison is inclusive; for example, with an unlock level of 5, a player at level 5
        // is unblocked and one at level 4 is blocked.
        if (_weaponObject.levelToUnlock <= _userLevel)
        {
            container.blockPanel.SetActive(false);
        }
        else
        {
            container.blockPanel.SetActive(true);    
        }
        
        // The localized template's "***" marker is replaced with a space followed by the unlock
        // level; for example, level 7 inserts " 7".
        string _levelText = Localization.value("Станет доступно на уровне");
        string _levelConst = " " + _weaponObject.levelToUnlock.ToString();
        
        _levelText = _levelText.Replace("***", _levelConst);
        
        container.willbeWillBeAvailableOnLevelText.text = _levelText;
    }
}
