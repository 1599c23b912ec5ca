// The level scenes: level_1001 .. level_1003.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static partial void RegisterLevels()
	{
		foreach (string level in new[] { "level_1001", "level_1002", "level_1003" })
		{
			string name = level;
			SceneManager.Register(name, () => Level(name));
		}
	}

	static void Level(string levelName)
	{
		WavesContent(levelName);
	}

	/// <summary>The level's waves, spawn points, enemies, companions, tutorials and comics.</summary>
	static partial void WavesContent(string levelName);
}
