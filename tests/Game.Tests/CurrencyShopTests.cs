using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Games for the shop, ads and offers tests, and the paying store.</summary>
public static class ShopGame
{
    public static GameData Save()
    {
        return new Service.GameDataFileWork().LoadGameData();
    }

    /// <summary>A fresh game whose save edit changes, started again on it.</summary>
    public static void StartWith(System.Action<GameData> edit)
    {
        NewGame.Start();
        StandIn.Reset();
        GameData data = Save();
        edit(data);
        new Service.GameDataFileWork().SaveGameData(data);
        NewGame.Restart();
    }

    /// <summary>Presses a shop button while the store pays.</summary>
    public static void CallPaid(string line)
    {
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
        Assert.Equal(Localization.value("buyMarketNonAvailable"), view.inappBuyLabel1.text);
        Assert.Equal("+ 10", view.currencyRecieveLabel2.text);
        int hard = ShopGame.Save().getHardMoneyAmount();

        GameHost.Execute("call MainMenu MainMenuView currencyBuyPressed 1");
        Assert.Equal(Localization.value("purchase_error"), GameHost.Execute("text ServiceCanvas/InfoMessageBox/text"));
        Assert.Equal(hard, ShopGame.Save().getHardMoneyAmount());

        ShopGame.CallPaid("call MainMenu MainMenuView currencyBuyPressed 1");
        Assert.Equal(hard + 10, ShopGame.Save().getHardMoneyAmount());
    }

    [Fact]
    public void RemovingAdsIsRefusedUnpaidAndKeptOncePaid()
    {
        NewGame.Start();
        GameHost.Execute("call MainMenu MainMenuView adRemovePressed");
        Assert.False(ShopGame.Save().adDisabled);
        Assert.True(MainMenuView.instance.adRemoveButton.interactable);

        ShopGame.CallPaid("call MainMenu MainMenuView adRemovePressed");
        Assert.True(ShopGame.Save().adDisabled);
        Assert.Equal(Localization.value("ad_removed"), MainMenuView.instance.inAppAdRemovedWindow.question.text);
        NewGame.Restart();
        Assert.False(MainMenuView.instance.adRemoveButton.interactable);
    }

    [Fact]
    public void OfflineTheShopAsksForNoPrice()
    {
        NewGame.Start("none");
        GameHost.Execute("call MainMenu MainMenuView currencyButtonPressed soft");
        Assert.Equal(Localization.value("buyMarket"), MainMenuView.instance.inappBuyLabel1.text);
    }
}
