/*
 * Checks the main menu's settings screen and the localization table. The first test calls
 * MainMenuView handlers by name through GameHost, restarts the game and compares each control with
 * what was chosen. It then resets to defaults and reads the result back from the save. The second
 * test scans the source tree for label keys that are asked for and requires text for each key in
 * both English and Russian.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void Settings_ChangedInTheSettingsScreenAreSavedAndShownNextStart()
	{
		NewGame.Start();
		GameHost.Execute("call MainMenu MainMenuView settingsButtonPressed");
		// Each string is a handler name followed by its argument, and the strings run in order as
		// if the matching controls had been used.
		foreach (string line in new[] { "languageChanged RU", "setQualityLevel 2", "changeResolutionPressed 0", "setDifficultyPressed 2", "setSensitivityPressed 0.5", "volumeChanged 0.3", "toggleMusicState 0" })
			GameHost.Execute("call MainMenu MainMenuView " + line);
		// autoAimPressed is called without an argument, so the toggle is set off directly before
		// its handler runs.
		MainMenuView.instance.autoAimToggle.isOn = false;
		GameHost.Execute("call MainMenu MainMenuView autoAimPressed");
		Assert.Equal("Настройки", GameHost.Execute("text MainMenu/settingsScreen/title"));
		// Resolution index 0 gives 640x360, and index 1 later gives 853x480.
		Assert.Equal((640, 360), (UnityEngine.Screen.width, UnityEngine.Screen.height));
		GameHost.Execute("call MainMenu MainMenuView backButtonPressed");

		// Restarting loads from the save, so every value asserted below must have been written
		// there by the handlers called above.
		NewGame.Restart();
		MainMenuView view = MainMenuView.instance;
		GameHost.Execute("call MainMenu MainMenuView settingsButtonPressed");
		Assert.Equal("Настройки", GameHost.Execute("text MainMenu/settingsScreen/title"));
		Assert.True(view.russianToggle.isOn);
		Assert.False(view.englishToggle.isOn);
		// The slider values match the arguments given above: quality 2, resolution 0, difficulty
		// 2, sensitivity 0.5 and volume 0.3.
		Assert.Equal((2f, 0f, 2f, 0.5f, 0.3f), (view.qualitySlider.value, view.resolutionSlider.value, view.difficultySlider.value, view.sensitivitySlider.value, view.volumeSlider.value));
		Assert.Equal("Сложная", view.difficultyLabel.text);
		// Music was set to 0, which also disables its audio source; sound was never changed, so it
		// stays at 1.
		Assert.Equal((0f, false, 1f), (view.musicToggle.value, view.musicAudio.enabled, view.soundToggle.value));
		Assert.False(view.autoAimToggle.isOn);
		GameHost.Execute("call MainMenu MainMenuView changeResolutionPressed 1");
		Assert.Equal((853, 480), (UnityEngine.Screen.width, UnityEngine.Screen.height));

		// Turning sound off must reach the save straight away, since Menu.Saved reads the file
		// again.
		GameHost.Execute("call MainMenu MainMenuView toggleSoundState 0");
		Assert.Equal((0f, false), (view.soundToggle.value, Menu.Saved.getSoundState()));
		GameHost.Execute("call MainMenu MainMenuView restoreDefaultSettingsPressed");
		GameData saved = Menu.Saved;
		// The defaults after a reset are sound on, music on, volume 1, English, difficulty 1 and
		// sensitivity 0.7, and the title goes back to "Settings".
		Assert.Equal((true, true, 1f, "EN", 1, 0.7f), (saved.getSoundState(), saved.getMusicState(), saved.getVolumeData(), saved.getLanguage(), saved.getDifficultyLevel(), saved.getSensitivityLevel()));
		Assert.Equal((1f, 1f, true, "Settings"), (view.musicToggle.value, view.difficultySlider.value, view.englishToggle.isOn, GameHost.Execute("text MainMenu/settingsScreen/title")));
	}

	[Fact]
	public void Localization_HasEveryKeyTheCodeAsksForInBothLanguages()
	{
		Localization.init();
		// The path ../../src is taken from this test file's folder. The pattern captures only a
		// literal first argument, so Localization.value("energy") yields energy, while keys built
		// at runtime are never matched and appear only if listed in the fixed array.
		var keys = Directory.GetFiles(Path.Combine(SourceDir(), "../../src"), "*.cs", SearchOption.AllDirectories)
			.SelectMany(f => Regex.Matches(File.ReadAllText(f), "(?:Localization\\.value|getLabel)\\s*\\(\\s*\"([^\"]+)\"").Select(m => m.Groups[1].Value))
			.Concat(new[] { "hint1", "hint2", "hint3", "energy", "settings", "level_1001", "level_1002", "level_1003" }).Distinct();
		// A missing key shows up as "No Text defined" in the returned text, and the assertion
		// reports every key that lacks text in either language.
		Assert.Empty(keys.Where(k => Localization.value(k, "EN").Contains("No Text defined") || Localization.value(k, "RU").Contains("No Text defined")));
	}

	/// <summary>
	/// The caller's file path fills in the default argument, so this returns the folder of this
	/// source file and not the directory the tests run from.
	/// </summary>
	static string SourceDir([CallerFilePath] string file = "")
	{
		return Path.GetDirectoryName(file);
	}
}
