/*
 * Checks the currency shop and the remove-ads purchase while the store declines by default and
 * pays only inside ShopGame.CallPaid. Each test reads the save through Menu.Saved before and after
 * a buy, to show that a refused purchase changes nothing and a paid one grants its item.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The paying store for the shop tests.</summary>
public static class ShopGame
{
    /// <summary>Presses a shop button while the store pays.</summary>
    public static void CallPaid(string line)
    {
        // The flag is set for this one command only, and finally clears it even if the command
        // throws, so later purchases are declined again.
        UnityPurchasing.StandInPays = true;
        try
        {
            GameHost.Execute(line);
        }
        finally
        {
            UnityPurchasing.StandInPays = false;
        }
    }
}

public class CurrencyShopTests
{
    [Fact]
    public void ShopShowsNoStorePriceRefusesUnpaidAndGrantsPaid()
    {
        NewGame.Start();
        MainMenuView view = MainMenuView.instance;
        GameHost.Execute("call MainMenu MainMenuView currencyButtonPressed hard");
        Assert.True(view.currencyScreen.activeInHierarchy);
        // The products carry no store price, so the buy label shows the not-available text.
        Assert.Equal(Localization.value("buyMarketNonAvailable"), view.inappBuyLabel1.text);
        Assert.Equal("+ 10", view.currencyRecieveLabel2.text);
        int hard = Menu.Saved.getHardMoneyAmount();

        GameHost.Execute("call MainMenu MainMenuView currencyBuyPressed 1");
        // A declined payment shows the purchase error message and leaves hard money as it was.
        Assert.Equal(Localization.value("purchase_error"), GameHost.Execute("text ServiceCanvas/InfoMessageBox/text"));
        Assert.Equal(hard, Menu.Saved.getHardMoneyAmount());

        ShopGame.CallPaid("call MainMenu MainMenuView currencyBuyPressed 1");
        // Pack 1 adds the 10 shown on its label.
        Assert.Equal(hard + 10, Menu.Saved.getHardMoneyAmount());
    }

    [Fact]
    public void RemovingAdsIsRefusedUnpaidAndKeptOncePaid()
    {
        NewGame.Start();
        GameHost.Execute("call MainMenu MainMenuView adRemovePressed");
        Assert.False(Menu.Saved.adDisabled);
        Assert.True(MainMenuView.instance.adRemoveButton.interactable);

        ShopGame.CallPaid("call MainMenu MainMenuView adRemovePressed");
        Assert.True(Menu.Saved.adDisabled);
        Assert.Equal(Localization.value("ad_removed"), MainMenuView.instance.inAppAdRemovedWindow.question.text);
        // After Restart the saved adDisabled flag keeps the remove-ads button off.
        NewGame.Restart();
        Assert.False(MainMenuView.instance.adRemoveButton.interactable);
    }

    [Fact]
    public void OfflineTheShopAsksForNoPrice()
    {
        // With the network set to none, the label shows the plain buy text instead of the
        // not-available text.
        NewGame.Start("none");
        GameHost.Execute("call MainMenu MainMenuView currencyButtonPressed soft");
        Assert.Equal(Localization.value("buyMarket"), MainMenuView.instance.inappBuyLabel1.text);
    }
}
