/*
 * Walks one path from the campaign list to a loaded level. It checks the campaign card percentages
 * and lock, then the level cards, then the briefing screen with its objectives and stars. Last
 * comes the difficulty choice that writes the save and starts loading. The save is edited first so
 * that the first level is done on difficulty 1 and the second is open, which fixes what each
 * screen must show. GameHost.Frames then lets loading run until the level scene is active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CampaignTests
{
	[Fact]
	public void Campaign_LevelCardBriefingAndDifficultyLeadToTheLoadingOfTheLevel()
	{
		NewGame.Start();
		Menu.EditSave(data => { data.levels["level_1001"].completed = true; data.levels["level_1001"].difficultyLevelPassed = 1; data.levels["level_1002"].enabledLevelToPass = true; data.mainMenuTutorialComplete = true; });
		GameHost.Execute("call MainMenu MainMenuView OpenPanel MainMenu/campaignSelectionPanel true");
		Transform campaigns = MainMenuView.instance.container.campaignSelectionPanel.GetComponent<MainMenu.CampaignSelectionPanelRoot>().container.rootElementTransform;
		// The first campaign shows 33% with one level completed, and the second shows 0%.
		Assert.Equal(("33%", "0%"), (campaigns.GetChild(0).Find("OurPercent").GetComponent<Text>().text, campaigns.GetChild(1).Find("OurPercent").GetComponent<Text>().text));
		Assert.True(campaigns.GetChild(1).Find("LockPanel").gameObject.activeSelf);
		GameHost.Execute("call MainMenu/campaignSelectionPanel/rootElementTransform HorizontalScrollSnap NextScreen");
		// The start button is off while the locked second campaign is shown, and PreviousScreen
		// returns to the first campaign before starting.
		Assert.False(MainMenuView.instance.container.campaignSelectionPanel.GetComponent<MainMenu.CampaignSelectionPanelRoot>().container.startButton.interactable);
		GameHost.Execute("call MainMenu/campaignSelectionPanel/rootElementTransform HorizontalScrollSnap PreviousScreen");
		GameHost.Execute("click MainMenu/campaignSelectionPanel/startButton");

		Transform cards = MainMenuView.instance.container.levelSelectionPanel.GetComponent<MainMenu.LevelSelectionPanelRoot>().container.rootElementTransform;
		Assert.Equal(6, cards.childCount);
		LevelElement[] levels = cards.GetComponentsInChildren<LevelElement>().Take(3).ToArray();
		Assert.Equal(new[] { "Mission 1: Training", "Mission 2: Our Block", "Mission 3: The Warehouse" }, levels.Select(l => l.container.title.text));
		// Level 2 is open because enabledLevelToPass was set, and level 3 is not, so its card
		// cannot be pressed.
		Assert.Equal(new[] { true, true, false }, levels.Select(l => l.GetComponent<Button>().interactable));
		// The #3 suffix picks the third card, which is locked, so the click opens no briefing.
		GameHost.Execute("click MainMenu/levelSelectionPanel/rootElementTransform/LevelCard(Clone)#3");
		Assert.False(MainMenuView.instance.container.briefingScreen.activeSelf);
		GameHost.Execute("click MainMenu/levelSelectionPanel/rootElementTransform/LevelCard(Clone)#1");

		BriefingScreenPanelRoot briefing = MainMenuView.instance.container.briefingScreen.GetComponent<BriefingScreenPanelRoot>();
		Assert.True(briefing.gameObject.activeSelf);
		Assert.Equal("Mission 1: Training", briefing.container.levelName.text);
		Assert.True(briefing.container.objectiveElements[0].txt.enabled);
		Assert.NotNull(briefing.container.objectiveElements[0].icon.sprite);
		// One filled star matches the difficultyLevelPassed of 1 set on level_1001.
		Assert.Equal(new[] { "filledStar", "emptyStar", "emptyStar" }, briefing.container.stars.Select(s => s.sprite.name));
		GameHost.Execute("call MainMenu/briefingScreen BriefingScreenPanelRoot SelectDifficultyPressed MainMenu/briefingScreen/difficultySelection");
		// Only the first of the three difficulty elements is active here.
		Assert.Equal(new[] { true, false, false }, StandIn.Find("MainMenu/briefingScreen/difficultySelection").GetComponent<DifficultySelectionPanel>().container.elements.Select(e => e.activeSelf));

		GameHost.Execute("call MainMenu/briefingScreen/difficultySelection DifficultySelectionPanel StartPressed 1");
		GameData saved = Menu.Saved;
		// StartPressed 1 records difficulty 1, campaign 1 and mission 1, and leaves energy at 4.
		Assert.Equal((4, 1, 1, 1), (saved.energy, saved.getDifficultyLevel(), saved.lastCampaignSelected, saved.lastMissionSelected));
		Assert.NotEmpty(saved.targetAchievements);
		Assert.True(ServiceCanvas.instance.container.loadingScreen.gameObject.activeSelf);
		// 40 frames let the loading screen finish switching to the level scene.
		GameHost.Frames(40);
		Assert.Equal("level_1001", SceneManager.GetActiveScene().name);
	}
}
