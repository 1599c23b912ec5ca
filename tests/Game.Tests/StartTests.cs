/*
 * Checks what the main menu shows on start and how the save file is created, kept and reset.
 * Values are put in through Menu.EditSave, so each assertion reads what a fresh start shows from
 * the changed save. Menu.Saved loads the file again on every access, so it reflects what has been
 * written so far.
 */
using System.Collections.Generic;
using System.IO;
using Service;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void Start_OpensMainScreenShowingTheSavesValues()
	{
		List<string> errors = new List<string>();
		// Only errors and exceptions are collected. Warnings and plain messages during start do
		// not fail the test.
		Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(message); };
		Application.logMessageReceived += onLog;
		try
		{
			NewGame.Start();
			Menu.EditSave(data => { data.energy = 2; data.setHardMoneyAmount(7); data.setSoftMoneyAmount(1200); data.xp.addXp(110); data.xp.IncrementLastViewLevel(); });
		}
		finally
		{
			// The handler is removed in finally, so a failing start does not leave it attached to
			// later tests.
			Application.logMessageReceived -= onLog;
		}
		Assert.Empty(errors);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.True(MainMenuView.instance.container.downButtonsMainMenuPanel.activeInHierarchy);
		// Energy 2 is shown against a maximum of 5.
		Assert.Equal("2/5", GameHost.Execute("text MainMenu/sliderValueLabel"));
		Assert.Equal("7", MainMenuView.instance.marketView.hardMoneyLabel.text);
		Assert.Equal("1200", MainMenuView.instance.marketView.softMoneyLabel.text);
		Assert.Equal("2", GameHost.Execute("text MainMenu/xpLevelLabel"));
		// The 110 XP added is shown against the next target of 200.
		Assert.Equal("110 / 200", GameHost.Execute("text MainMenu/debugXPLabel"));

		// The last XP level: the next target is the last one.
		Menu.EditSave(data => data.xp.setXp(9000));
		Assert.Equal(("9", "9000 / 9000"), (GameHost.Execute("text MainMenu/xpLevelLabel"), GameHost.Execute("text MainMenu/debugXPLabel")));
	}

	[Fact]
	public void Save_FirstStartWritesDefaultsAndAMenuChangeIsThereNextStart()
	{
		string dir = NewGame.Start();
		// The save file lies in the folder returned by NewGame.Start, so it exists after the very
		// first start.
		Assert.True(File.Exists(Path.Combine(dir, "FileName.dat")));
		GameData saved = new GameDataFileWork().LoadGameData();
		// The defaults of a first save are energy 5, hard money 3, soft money 0 and game session
		// 1.
		Assert.Equal((5, 3, 0, 1), (saved.energy, saved.getHardMoneyAmount(), saved.getSoftMoneyAmount(), saved.userGameSession));

		GameHost.Execute("call MainMenu MainMenuView addHardMoneyDebug");
		NewGame.Restart();
		// The debug handler's hard money survives the restart, so 3 + 500 = 503 is shown.
		Assert.Equal("503", MainMenuView.instance.marketView.hardMoneyLabel.text);
		// Each start counts one more session, so the second start stores 2.
		Assert.Equal(2, new GameDataFileWork().LoadGameData().userGameSession);
	}

	[Fact]
	public void Save_OfAnotherVersionIsReset()
	{
		NewGame.Start();
		// Version 1076 differs from the 1077 written by the game, so on restart the whole save is
		// replaced. The 99 hard money is lost and the default 3 is shown.
		Menu.EditSave(data => { data.version = 1076; data.setHardMoneyAmount(99); });
		Assert.Equal("3", MainMenuView.instance.marketView.hardMoneyLabel.text);
		Assert.Equal(1077, new GameDataFileWork().LoadGameData().version);
	}
}

/// <summary>What the tests of the menu share: a change written into the save, then the game started again.</summary>
public static class Menu
{
	/// <summary>The game is closed, its save changed, and the game started again.</summary>
	public static void EditSave(System.Action<GameData> edit)
	{
		StandIn.Reset();
		// The file is read fresh, so the edit applies on top of whatever earlier steps saved.
		GameData data = new GameDataFileWork().LoadGameData();
		edit(data);
		// The edited data is written before the restart, so the next start loads it from the file.
		new GameDataFileWork().SaveGameData(data);
		NewGame.Restart();
	}

	public static IMainMenuPresenter Presenter { get { return MainMenuView.instance.presenter; } }

	/// <summary>
	/// A new loader reads the file on every access, so two reads can differ when the game saves in
	/// between.
	/// </summary>
	public static GameData Saved { get { return new GameDataFileWork().LoadGameData(); } }
}
