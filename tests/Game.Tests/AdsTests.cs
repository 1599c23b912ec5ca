/*
 * Drives the main menu and briefing through GameHost commands for the ad rewards and reads the
 * save back through Menu.Saved to check what each reward paid. The first test takes soft money,
 * energy, a gang member, grenades and ammo in turn. The second sets the gun's ammo to 120, then
 * checks that energy ends at its maximum and the ammo stays at 120.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void WatchedAdsPayInTheShopAndTheBriefing()
    {
        NewGame.Start();
        // Energy starts at 3, so the one point the energy reward adds has room under the maximum.
        Menu.EditSave(data => data.energy = 3);
        GameData before = Menu.Saved;
        GameHost.Execute("call MainMenu MainMenuView currencyButtonPressed soft");
        // The expected reward is read from the label the shop filled, so the check follows
        // whatever amount the shop shows.
        int reward = int.Parse(MainMenuView.instance.currencyRecieveLabel1.text);
        GameHost.Execute("call MainMenu MainMenuView currencyBuyPressed 0");
        Assert.Equal(before.getSoftMoneyAmount() + reward, Menu.Saved.getSoftMoneyAmount());

        GameHost.Execute("call MainMenu MainMenuView RewardEnergyButtonPressed");
        Assert.Equal(before.energy + 1, Menu.Saved.energy);

        GameHost.Execute("call MainMenu/briefingView BriefingManager purchaseGang");
        GameHost.Execute("call MainMenu/briefingView BriefingManager purchaseGrenades");
        GameHost.Execute("call MainMenu/briefingView BriefingManager purchaseAmmoAds secondary");
        GameData save = Menu.Saved;
        Assert.Equal(before.gangAmount + 1, save.gangAmount);
        Assert.Equal("0/" + (before.gangAmount + 1), GameHost.Execute("text MainMenu/briefingView/gangAmountLabel"));
        Assert.Equal(before.grenadeAmount + 1, save.grenadeAmount);
        // The ad ammo reward adds two lots of 12 rounds to the gun, the weapon the secondary slot
        // holds here.
        Assert.Equal(before.weapons["gun"].ammo + 2 * 12, save.weapons["gun"].ammo);
    }

    [Fact]
    public void AdsGiveNothingAtFullEnergyOrFullAmmo()
    {
        NewGame.Start();
        // With 120 rounds in the gun, the ammo ad must leave the count unchanged.
        Menu.EditSave(data => data.weapons["gun"].ammo = 120);
        GameHost.Execute("call MainMenu MainMenuView RewardEnergyButtonPressed");
        GameHost.Execute("call MainMenu/briefingView BriefingManager purchaseAmmoAds secondary");
        GameData save = Menu.Saved;
        Assert.Equal(save.energyMax, save.energy);
        Assert.Equal(120, save.weapons["gun"].ammo);
    }
}
