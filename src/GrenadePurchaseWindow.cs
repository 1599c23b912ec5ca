/*
 * Fills the grenade purchase window each time it is enabled and turns the top panel on. The window
 * shows the throw weapon's damage, autofire distance and soft-currency cost, plus the player's
 * current grenade count from the game data. FillData is public and can be called again to refresh
 * the labels without re-enabling the window.
 */
using System;
using UnityEngine;

public class GrenadePurchaseWindow : MonoBehaviour
{
    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public UnityEngine.UI.Text power;
        public UnityEngine.UI.Text distance;
        public UnityEngine.UI.Text costLabel;
        public UnityEngine.UI.Text amount;
    }

    public Container container;

    private void OnEnable()
    {
        FillData();
        MainMenuView.instance.ShowTopPanel(true);
    }
    
    public void FillData()
    {
        // All three stats come from the abilities entry looked up by the in-game name
        // "throwweapon".
        float damage = MainProcessLogic.instance.weaponAbilitiesSet
            .GetAbilitiesByInGameName("throwweapon").damage;
        float distance = MainProcessLogic.instance.weaponAbilitiesSet
            .GetAbilitiesByInGameName("throwweapon").autofireDistance;
        
        container.power.text = damage.ToString();
        container.distance.text = distance.ToString();
        
        container.amount.text = MainMenuView.instance.presenter.getGameData().grenadeAmount.ToString();

        container.costLabel.text = MainProcessLogic.instance.weaponAbilitiesSet
            .GetAbilitiesByInGameName("throwweapon").softWeaponCost.ToString();
    }
}
