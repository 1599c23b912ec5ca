/*
 * Runs the main menu's debug commands through GameHost on a fresh save and checks both the labels
 * and the saved GameData. It then checks that resetGameDataDebug brings the save back to its
 * starting values.
 */
using Xunit;

public class DebugActionsTests
{
	[Fact]
	public void DebugActions_ChangeMoneyLootBoxesXpAndResetTheSave()
	{
		NewGame.Start();
		// The xp and the energy of 1 give resetXp and the later reset something to undo. The reset
		// is expected to bring energy back to 5.
		Menu.EditSave(data => { data.xp.addXp(110); data.xp.IncrementLastViewLevel(); data.energy = 1; });
		foreach (string action in new[] { "addSoftMoneyDebug", "addHardMoneyDebug", "addLootBox", "addLootBox", "removeLootBox", "resetXp" })
			GameHost.Execute("call MainMenu MainMenuView " + action);
		// Two addLootBox calls and one removeLootBox leave 1 box, and resetXp brings the level
		// label back to 1. The hard money of 503 is 500 more than the 3 that a reset leaves.
		Assert.Equal(("10000", "503", "1"), (MainMenuView.instance.marketView.softMoneyLabel.text, MainMenuView.instance.marketView.hardMoneyLabel.text, GameHost.Execute("text MainMenu/xpLevelLabel")));
		GameData saved = Menu.Saved;
		Assert.Equal((10000, 503, 1, 0), (saved.getSoftMoneyAmount(), saved.getHardMoneyAmount(), saved.lootBoxesAmount, saved.xp.getCurrentXp()));

		GameHost.Execute("call MainMenu MainMenuView resetGameDataDebug");
		saved = Menu.Saved;
		Assert.Equal((0, 3, 0, 5), (saved.getSoftMoneyAmount(), saved.getHardMoneyAmount(), saved.lootBoxesAmount, saved.energy));
		Assert.Equal("3", MainMenuView.instance.marketView.hardMoneyLabel.text);
	}
}
