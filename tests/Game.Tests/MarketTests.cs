/*
 * Opens the market and a weapon category through MainMenuView, then buys weapons and ammo by
 * calling WeaponObject and MarketView handlers. It checks the labels and the saved weapon state.
 * One test covers a purchase with soft money. The other covers refusals for lack of money or
 * level, the new-weapon label and a purchase with hard money.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarketTests
{
	static void OpenCategory(string category)
	{
		GameHost.Execute("call MainMenu MainMenuView marketButtonPressed");
		GameHost.Execute("call MainMenu MainMenuView weaponWheelScreenPressed " + category);
	}

	[Fact]
	public void BuyingAWeaponForSoftMoneySelectsItIntoItsSlotAndSellsItsAmmo()
	{
		NewGame.Start();
		// 1000 soft money covers the price of 200 shown for tes9.
		Menu.EditSave(data => { data.levels["level_1001"].completed = true; data.setSoftMoneyAmount(1000); });
		OpenCategory("secondary");
		Assert.Equal("200", GameHost.Execute("text MainMenu/weaponsPanel/tes9/buyCost"));
		Assert.False(StandIn.Find("MainMenu/weaponsPanel/uzi").activeSelf);

		// Buying takes 200, from 1000 to 800, comes with 20 rounds, and puts tes9 into secondary
		// slot 2 and the selected weapons.
		GameHost.Execute("call MainMenu/weaponsPanel/tes9 WeaponObject WeaponBuy");
		GameData save = Menu.Saved;
		Assert.True(save.weapons["tes9"].isBought);
		Assert.Equal(800, save.getSoftMoneyAmount());
		Assert.Equal(20, save.weapons["tes9"].ammo);
		Assert.Equal(2, save.secondarySelectedWeapon);
		Assert.Contains("tes9", save.selectedWeapons);

		GameHost.Execute("call MainMenu/weaponsPanel/tes9 WeaponObject OnClick");
		// A second 20 rounds cost 60, taking soft money from 800 to 740.
		GameHost.Execute("call MainMenu/marketView MarketView buyAmmoButtonClicked");
		Assert.Equal(40, Menu.Saved.weapons["tes9"].ammo);
		Assert.Equal("740", GameHost.Execute("text MainMenu/marketView/softMoneyLabel"));
	}

	[Fact]
	public void TheMarketRefusesWithoutMoneyOrLevelAndClearsANewWeaponsLabelOnceSeen()
	{
		NewGame.Start();
		OpenCategory("secondary");
		Assert.True(StandIn.Find("MainMenu/weaponsPanel/tes9/newWeaponLabel").activeSelf);
		Assert.True(StandIn.Find("MainMenu/weaponsPanel/silencer/levelOpenLablelWeapon").activeSelf);
		Assert.False(StandIn.Find("MainMenu/weaponsPanel/silencer/buyButton").GetComponent<Button>().interactable);

		// Without enough soft money the purchase fails, yet the attempt marks tes9 as watched and
		// hides its new label.
		GameHost.Execute("call MainMenu/weaponsPanel/tes9 WeaponObject WeaponBuy");
		Assert.False(Menu.Saved.weapons["tes9"].isBought);
		Assert.False(StandIn.Find("MainMenu/weaponsPanel/tes9/newWeaponLabel").activeSelf);
		Assert.True(Menu.Saved.weapons["tes9"].wasWatched);

		GameHost.Execute("call MainMenu/marketView MarketView buyButtonHardClicked");
		Assert.True(Menu.Saved.weapons["tes9"].isBought);
		Assert.Equal(1, Menu.Saved.getHardMoneyAmount());

		GameHost.Execute("call MainMenu MainMenuView weaponWheelScreenPressed main");
		GameHost.Execute("call MainMenu/weaponsPanel/uzi WeaponObject OnClick");
		// The hard money left at 1 does not buy the uzi, and nothing changes.
		GameHost.Execute("call MainMenu/marketView MarketView buyButtonHardClicked");
		Assert.False(Menu.Saved.weapons["uzi"].isBought);
		Assert.Equal(1, Menu.Saved.getHardMoneyAmount());
	}
}
