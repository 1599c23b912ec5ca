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
		GameHost.Call(cards.GetChild(1).gameObject, "LevelElement", "OnTap");
		MainMenu.MainMenuTutorial.Container tutor = MainMenuView.instance.container.mainmenuTutorial.container;
		ReadMessagesUntil(() => tutor.marketArrow.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView marketButtonPressed");
		ReadMessagesUntil(() => tutor.secondCategoryArrow.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView weaponWheelScreenPressed secondary");
		ReadMessagesUntil(() => tutor.TES9.interactable);
		GameHost.Execute("call MainMenu/weaponsPanel/tes9 WeaponObject WeaponBuy");
		ReadMessagesUntil(() => tutor.backButtonArrow.activeSelf);
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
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
			if (Time.timeScale == 0)
				GameHost.Execute("call ServiceCanvas/TalkingMessageBox TalkingMessageBox Close");
			GameHost.Frames(1);
		}
		Assert.True(step());
	}
}
