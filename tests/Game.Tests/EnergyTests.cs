/*
 * Checks the energy counter in the main menu. Energy refills from real time elapsed since the
 * moment recorded in the save. It can be bought for hard money only when it is not full and the
 * player can afford it. Starting a mission with none shows an energy error, or a network error
 * when offline.
 */
using System;
using Xunit;

public class EnergyTests
{
	[Fact]
	public void Energy_RefillsInRealTimeAndIsBoughtForHardMoney()
	{
		NewGame.Start();
		// Seconds since the Unix epoch, the unit in which energyTimerLastTimeChecked is written
		// here.
		double now = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		// Going 1300 seconds back from energy 1 is expected to give two refills, shown as 3/5,
		// with the timer for the next one in its eighth minute.
		Menu.EditSave(data => { data.energy = 1; data.energyTimerLastTimeChecked = now - 1300; });
		Assert.Equal("3/5", GameHost.Execute("text MainMenu/sliderValueLabel"));
		Assert.StartsWith("08:", GameHost.Execute("text MainMenu/energyTimerLabel"));
		Assert.Equal(3, Menu.Saved.energy);

		GameHost.Execute("call MainMenu MainMenuView energyButtonPressed");
		// The purchase raises 3/5 to 4/5, leaves hard money at 2 and closes the panel.
		GameHost.Execute("click MainMenu/energyPanel/energyBuyButton");
		Assert.Equal("4/5", GameHost.Execute("text MainMenu/sliderValueLabel"));
		Assert.False(MainMenuView.instance.container.energyPanel.activeSelf);
		Assert.Equal((4, 2), (Menu.Saved.energy, Menu.Saved.getHardMoneyAmount()));
	}

	[Fact]
	public void Energy_CannotBeBoughtWithoutHardMoneyOrAtFull()
	{
		NewGame.Start();
		GameHost.Execute("call MainMenu MainMenuView energyButtonPressed");
		// A fresh save is at full energy, so the buy button starts disabled.
		Assert.Equal("False", GameHost.Execute("get MainMenu/energyPanel/energyBuyButton Button interactable"));
		Menu.EditSave(data => { data.energy = 2; data.setHardMoneyAmount(0); });
		GameHost.Execute("call MainMenu MainMenuView energyButtonPressed");
		GameHost.Execute("click MainMenu/energyPanel/energyBuyButton");
		// With no hard money the click changes nothing, and calling the handler directly throws
		// InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => GameHost.Execute("call MainMenu MainMenuView energyBuyPressed"));
		Assert.Equal((2, 0), (Menu.Saved.energy, Menu.Saved.getHardMoneyAmount()));
		// addEnergy 9 on an energy of 2 stops at the maximum of 5.
		GameHost.Execute("call MainMenu MainMenuView addEnergy 9");
		Assert.Equal("5/5", GameHost.Execute("text MainMenu/sliderValueLabel"));
	}

	[Fact]
	public void NoEnergy_ShowsTheEnergyErrorWhoseOkCloses()
	{
		NewGame.Start();
		Menu.EditSave(data => data.energy = 0);
		GameHost.Execute("call MainMenu MainMenuView briefingButtonPressed");
		EnergyErrorWindow window = MainMenuView.instance.energyModalWindow;
		Assert.True(window.modalPanelObject.activeSelf);
		Assert.Equal("Not enough energy", window.question.text);
		GameHost.Execute("click MainMenu/energyModalWindow/button1");
		Assert.False(window.modalPanelObject.activeSelf);

		// Offline, the connection error shows instead, and its button closes it.
		Environment.SetEnvironmentVariable("GAME_NETWORK", "none");
		GameHost.Execute("call MainMenu MainMenuView briefingButtonPressed");
		NetworkErrorModalWindow network = UnityEngine.Object.FindObjectOfType<NetworkErrorModalWindow>();
		Assert.True(network.modalPanelObject.activeSelf);
		GameHost.Execute("click ServiceCanvas/NetworkErrorModalWindow/again");
		Assert.False(network.modalPanelObject.activeSelf);
	}
}
