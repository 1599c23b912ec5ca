/*
 * Checks the menu's panel stack. Each panel opened hides the one below it, and back closes only
 * the top one. Back actions registered on Menu.Presenter run before any panel is closed.
 */
using Xunit;

public class MenuPanelsTests
{
	[Fact]
	public void Panels_OpenOverTheLastAndBackClosesTheLast()
	{
		NewGame.Start();
		MainMenuView view = MainMenuView.instance;
		GameHost.Execute("call MainMenu MainMenuView settingsButtonPressed");
		Assert.True(view.settingsScreen.activeSelf);
		Assert.False(view.container.downButtonsMainMenuPanel.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView energyButtonPressed");
		Assert.True(view.container.energyPanel.activeSelf);
		Assert.False(view.settingsScreen.activeSelf);

		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		Assert.False(view.container.energyPanel.activeSelf);
		Assert.True(view.settingsScreen.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		// After two more presses, settings is closed and the main buttons are back.
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		Assert.True(view.container.downButtonsMainMenuPanel.activeSelf);
		Assert.False(view.settingsScreen.activeSelf);
	}

	[Fact]
	public void Back_RunsTheLastRegisteredBackActionsFirst()
	{
		NewGame.Start();
		string ran = "";
		// Two delegates are combined into one. The next two back presses run them last first,
		// giving "ba", and only the third press closes the energy panel.
		Menu.Presenter.SetBackAction((System.Action)(() => ran += "a") + (() => ran += "b"));
		GameHost.Execute("call MainMenu MainMenuView energyButtonPressed");
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		Assert.Equal("ba", ran);
		Assert.True(MainMenuView.instance.container.energyPanel.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		Assert.False(MainMenuView.instance.container.energyPanel.activeSelf);
	}
}
