/*
 * Walks the main menu tutorial from the level cards to buying tes9 and on to the begin-mission
 * step. The save starts with level_1001 done, level_1002 open and 1000 soft money. Between steps,
 * ReadMessagesUntil acts for the player, closing tutorial messages until the next arrow or button
 * shows.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTutorialTests
{
	[Fact]
	public void MenuTutorial_LeadsThroughBuyingASecondaryWeaponAndSavesItsFlag()
	{
		NewGame.Start();
		Menu.EditSave(data => { data.levels["level_1001"].completed = true; data.levels["level_1002"].enabledLevelToPass = true; data.setSoftMoneyAmount(1000); });
		GameHost.Execute("call MainMenu MainMenuView playButtonPressed");
		Transform cards = MainMenuView.instance.container.levelSelectionPanel.GetComponent<MainMenu.LevelSelectionPanelRoot>().container.rootElementTransform;
		ReadMessagesUntil(() => cards.GetChild(1).GetComponent<LevelElement>().container.tutorArrow.activeSelf);
		GameHost.Execute("click MainMenu/levelSelectionPanel/rootElementTransform/LevelCard(Clone)#2");
		MainMenu.MainMenuTutorial.Container tutor = MainMenuView.instance.container.mainmenuTutorial.container;
		ReadMessagesUntil(() => tutor.marketArrow.activeSelf);
		GameHost.Execute("click MainMenu/marketButton");
		ReadMessagesUntil(() => tutor.secondCategoryArrow.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView weaponWheelScreenPressed secondary");
		ReadMessagesUntil(() => tutor.TES9.interactable);
		GameHost.Execute("click MainMenu/weaponsPanel/tes9/buyButton");
		ReadMessagesUntil(() => tutor.backButtonArrow.activeSelf);
		// Two back presses lead from the weapons panel to the step where the begin-mission arrow
		// shows.
		GameHost.Execute("click MainMenu/backButton");
		GameHost.Execute("click MainMenu/backButton");
		ReadMessagesUntil(() => tutor.beginMissionArrow.activeSelf);

		Assert.True(tutor.toGameButtonFromBriefing.interactable);
		Assert.False(MainMenuView.instance.container.mainmenuTutorial.running);
		Assert.True(Menu.Saved.mainMenuTutorialComplete);
		Assert.Contains("tes9", Menu.Saved.selectedWeapons);
	}

	/// <summary>The player reads each tutorial message and taps it away (its OK closes it), until the next step shows.</summary>
	static void ReadMessagesUntil(Func<bool> step)
	{
		for (int i = 0; i < 200 && !step(); i++)
		{
			// A paused game means a tutorial message is up, so it is closed before the next frame.
			// Frames run until the step shows, for at most 200.
			if (Time.timeScale == 0)
				GameHost.Execute("call ServiceCanvas/TalkingMessageBox TalkingMessageBox Close");
			GameHost.Frames(1);
		}
		// The loop can end on its cap, so the step is asserted once more.
		Assert.True(step());
	}
}
