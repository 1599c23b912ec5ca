/*
 * Runs a small shop panel that sells first-aid kits for soft currency. PurchaiseMedKitPressed
 * opens it only while the player holds fewer than three kits. Enabling the panel refreshes the
 * price, the kit count and the buy-button state through FillInfo. BuyFirstAid takes the fixed
 * price of 1500, adds one kit, saves the game data and refreshes again, so the button state
 * follows the new money and kit totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedkitPurchasePanel : MonoBehaviour
{
    [System.Serializable]
    public class Container : AbstractComponentContainer
    {

        public Text  medKitCountTXTComp;
        public Text  buyButtonTXTComp;

        public Button buyButton;
  
    }

    public Container container;    
  
    public void PurchaiseMedKitPressed()
    {
        var presenter = MainMenuView.instance.presenter;
        
        // Kits are capped at three; at three or more the panel simply stays closed.
        if (presenter.getGameData().medKitAmount < 3)
        {
            Show();
        }        
    }

    public void Show()
    {
        gameObject.SetActive(true);
        MainMenuView.instance.ShowTopPanel(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);      
    }

    public void OnEnable()
    {
        // A failed member check is only logged, and FillInfo still runs.
        if (!container.CheckMembers())
        {
            Debug.LogError("Not All comps intialized " + this.name);
        }


        FillInfo();
    }

    public void OnDisable()
    {
      
    }

    private void FillInfo()
    {            
        // The same 1500 price is repeated in BuyFirstAid, so both values must change together.
        int first_aid_cost = 1500;

        var presenter = MainMenuView.instance.presenter;
        container.buyButtonTXTComp.text = first_aid_cost.ToString();

        // The button is disabled when the player cannot pay 1500 or already holds three kits; for
        // example, 2000 money with 2 kits leaves it enabled, while 1400 money or 3 kits disables
        // it.
        if ((presenter.getGameData().getSoftMoneyAmount() < first_aid_cost) || (presenter.getGameData().medKitAmount > 2))
        {
            container.buyButton.interactable = false;
        } else
        {
            container.buyButton.interactable = true;
        }

        var medkits = presenter.getGameData().medKitAmount;

        if (medkits > 0)
        {
            // At the cap this shows ': 3(max)', below it the plain count such as ': 1', and zero
            // kits shows ': -'.
            container.medKitCountTXTComp.text = ": " + (medkits >= 3 ? medkits.ToString() + "(max)" : medkits.ToString());
        } else
        {
            container.medKitCountTXTComp.text = ": -";            
        }

        // Refreshes the money figures in the briefing view so they match the totals used here.
        MainMenuView.instance.briefingView.setMoneyAmounts();
    }

    public void CloseButtonPressed()
    {
        MainMenuView.instance.briefingView.updateView();
        gameObject.SetActive(false);
    }

    public void BuyFirstAid()
    {
        var presenter = MainMenuView.instance.presenter;
        GameData gameData = presenter.getGameData();
        int money = gameData.getSoftMoneyAmount();

        int first_aid_cost = 1500;

        // Only money is checked here; the three-kit cap is kept by FillInfo disabling the button.
        if (money < first_aid_cost) return;

        ApplicationMetrica.LoggedEvent("Куплена аптечка");

        money -= first_aid_cost;

        gameData.setSoftMoneyAmount(money);       
        presenter.getGameData().medKitAmount++;
        presenter.saveGameData(gameData);
        // Re-running FillInfo updates the count after the purchase and can disable the button.
        FillInfo();                    
    }
}
