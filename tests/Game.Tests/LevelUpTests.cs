/*
 * Drives the level-up flow in the menu. Raising xp on the save brings up the new-level panel, its
 * OK opens the loot box screen, and closing that screen shows the new items panel. Box and Open
 * reach the loot boxes by their index under lootBoxRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelUpTests
{
	static LootBoxItem Box(int index)
	{
		return StandIn.Find("MainMenu/lootBoxRoot/lootBox" + index).GetComponent<LootBoxItem>();
	}

	static void Open(int index)
	{
		GameHost.Execute("click MainMenu/lootBoxRoot/lootBox" + index);
	}

	[Fact]
	public void ANewLevelShowsItsPanelThenLootBoxesWhoseRewardsAreSavedThenTheNewItems()
	{
		NewGame.Start();
		Menu.EditSave(data => data.xp.setXp(10));
		Assert.True(StandIn.Find("MainMenu/newLevelPanel").activeSelf);

		GameHost.Execute("call MainMenu/newLevelPanel NewLevelPanel OnOkPressed");
		Assert.True(StandIn.Find("MainMenu/lootBoxScreen").activeSelf);
		// All four boxes are opened. The saved totals below are what their rewards add to a fresh
		// save.
		for (int i = 0; i < 4; i++)
			Open(i);
		GameHost.Execute("call MainMenu/lootBoxScreen LootBoxController CloseButtonPressed");
		Assert.True(StandIn.Find("MainMenu/newItemsPanel").activeSelf);
		GameHost.Execute("call MainMenu/newItemsPanel NewItemsPanel CloseButton");
		Assert.False(StandIn.Find("MainMenu/newItemsPanel").activeSelf);
		Assert.False(StandIn.Find("MainMenu/lootBoxScreen").activeSelf);

		GameData save = Menu.Saved;
		Assert.Equal(5000, save.getSoftMoneyAmount());
		Assert.Equal(4, save.getHardMoneyAmount());
		Assert.Equal(2, save.grenadeAmount);
		Assert.False(save.xp.newLevel);
	}

	[Fact]
	public void EnergyAndAmmoBoxesFillUpToTheMaximumAndOnlyMainAndSpecialWeapons()
	{
		NewGame.Start();
		Menu.EditSave(data => { data.xp.setXp(200); data.energy = 2; data.weapons["uzi"].isBought = true; });
		GameHost.Execute("call MainMenu/newLevelPanel NewLevelPanel OnOkPressed");
		// Both boxes' rewards are set before they are opened, so the outcome is fixed: box 1 gives
		// 2 clips.
		Box(0).rewardType = LootBoxTypes.RewardType.energy;
		Box(1).rewardType = LootBoxTypes.RewardType.ammo;
		Box(1).estimatedCount = 2;
		Open(0);
		Open(1);

		GameData save = Menu.Saved;
		Assert.Equal(save.energyMax, save.energy);
		// The uzi's expected ammo is 120 plus 2 clips of 30, and the gun is expected to hold 36.
		Assert.Equal(120 + 2 * 30, save.weapons["uzi"].ammo);
		Assert.Equal(36, save.weapons["gun"].ammo);
	}
}
