/*
 * Opens the team panel on a save with 3200 xp and 15000 soft money, where cell 2 is still locked
 * by level, and then buys through cells 1 and 0. Cell 0 is out of reach after the first purchase
 * until the debug money is added and the view is updated. 15000 plus the 10000 added, minus 15000
 * spent, leaves 10000, and team ends as 1, 1, 0.
 */
using UnityEngine;
using Xunit;

public class GangTests
{
	static TeamCell.Container Cell(int index)
	{
		return StandIn.Find("MainMenu/TeamRoot/cell" + index).GetComponent<TeamCell>().container;
	}

	[Fact]
	public void GangCellsOpenByLevelAndHireOrReviveForSoftMoney()
	{
		NewGame.Start();
		Menu.EditSave(data => { data.xp.setXp(3200); data.setSoftMoneyAmount(15000); data.team[1] = 2; });
		MainMenuView.instance.OpenPanel(StandIn.Find("MainMenu/TeamRoot"));
		Assert.True(Cell(2).lockImage.enabled);
		Assert.False(Cell(2).button.interactable);

		GameHost.Execute("call MainMenu/TeamRoot/cell1 TeamCell Click");
		Assert.False(Cell(0).button.interactable);
		GameHost.Execute("call MainMenu MainMenuView addSoftMoneyDebug");
		GameHost.Execute("call MainMenu/TeamRoot TeamRoot UpdateView");
		GameHost.Execute("call MainMenu/TeamRoot/cell0 TeamCell Click");
		Assert.Equal("10000", GameHost.Execute("text MainMenu/marketView/softMoneyLabel"));

		GameData save = Menu.Saved;
		Assert.Equal(new[] { 1, 1, 0 }, save.team);
		Assert.Equal(15000 - 10000 + 10000 - 5000, save.getSoftMoneyAmount());
		Assert.False(Cell(0).button.interactable);
	}
}
