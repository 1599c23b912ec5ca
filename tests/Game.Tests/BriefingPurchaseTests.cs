/*
 * Buys ammo, grenades and gang members from the briefing with soft money through each item's modal
 * window, then checks the save and the briefing labels. Press asserts that a window is open before
 * clicking its first button, so a window that never opened fails the test at that point. The
 * second test starts at the limits and with little money to show which buttons turn off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BriefingPurchaseTests
{
	/// <summary>
	/// Confirms a purchase; button1 is the buy button in each of these windows.
	/// </summary>
	static void Press(string windowPath)
	{
		Assert.True(StandIn.Find(windowPath + "/modalPanelObject").activeSelf);
		GameHost.Execute("click " + windowPath + "/button1");
	}

	[Fact]
	public void AmmoGrenadesAndGangAreBoughtInTheBriefingAndSaved()
	{
		NewGame.Start();
		Menu.EditSave(data => data.setSoftMoneyAmount(2000));
		// No gang member is owned in a new game, so the plus button starts off.
		Assert.False(MainMenuView.instance.briefingView.gangPlus.interactable);
		GameHost.Execute("call MainMenu/briefingView BriefingManager showWeaponDetails secondary");
		Press("MainMenu/ammoModalWindow");
		GameHost.Execute("click MainMenu/briefingView/getMoreGrenades");
		Press("MainMenu/grenadesBuyModalWindow");
		GameHost.Execute("click MainMenu/briefingView/getMoreGang");
		Press("MainMenu/gangBuyModalWindow");

		GameData save = Menu.Saved;
		Assert.Equal(48, save.weapons["gun"].ammo);
		Assert.Equal(1, save.grenadeAmount);
		Assert.Equal(1, save.gangAmount);
		// Prices traced in order: ammo 50, grenades 100, gang 1000, so 2000 leaves 850.
		Assert.Equal(2000 - 50 - 100 - 1000, save.getSoftMoneyAmount());
		Assert.Equal("48", GameHost.Execute("text MainMenu/briefingView/secondaryWeaponAmmo"));
		Assert.Equal("1", GameHost.Execute("text MainMenu/briefingView/grenadesAmountLabel"));
	}

	[Fact]
	public void BriefingPurchasesStopAtTheMoneyAndTheLimits()
	{
		NewGame.Start();
		// After one grenade buy, 150 leaves 50 soft money, and the grenade count has reached its
		// limit, so both grenade buttons turn off.
		Menu.EditSave(data => { data.weapons["gun"].ammo = 120; data.grenadeAmount = 99; data.gangAmount = 1; data.setSoftMoneyAmount(150); });
		BriefingManager briefing = MainMenuView.instance.briefingView;
		Assert.Equal("0/1", GameHost.Execute("text MainMenu/briefingView/gangAmountLabel"));
		GameHost.Execute("call MainMenu/briefingView BriefingManager showWeaponDetails secondary");
		// The ammo is already at 120, so the ammo window stays closed.
		Assert.False(briefing.ammoModalWindow.modalPanelObject.activeSelf);
		GameHost.Execute("click MainMenu/briefingView/getMoreGrenades");
		Press("MainMenu/grenadesBuyModalWindow");
		Assert.False(briefing.grenadesBuyModalWindow.button1.interactable);
		Assert.False(briefing.getMoreGrenades.interactable);

		GameHost.Execute("click MainMenu/briefingView/getMoreGang");
		// With 50 soft money left, neither of the gang window's first two buttons can be used, and
		// button3 leaves the window.
		Assert.False(briefing.gangBuyModalWindow.button1.interactable);
		Assert.False(briefing.gangBuyModalWindow.button2.interactable);
		GameHost.Execute("click MainMenu/gangBuyModalWindow/button3");

		GameHost.Execute("click MainMenu/briefingView/gangPlus");
		// With one member owned and now one selected, the plus button turns off and the label
		// reads 1/1.
		Assert.False(briefing.gangPlus.interactable);
		Assert.Equal("1/1", GameHost.Execute("text MainMenu/briefingView/gangAmountLabel"));
		Assert.Equal(1, Menu.Saved.gangSelected);
	}
}
