using System;
using System.IO;

/// <summary>Starts the game as the host does, on a save folder of its own.</summary>
public static class NewGame
{
	public static string Start(string network = null)
	{
		// The game of the test before closes first, so that its last saves (RealtimeTimer.OnDestroy) go to its own folder.
		UnityEngine.StandIn.Reset();
		UnityEngine.Random.InitState(1);
		string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_NETWORK", network);
		GameHost.Start();
		return dataDir;
	}

	/// <summary>Starts again on the same save, as the player does the next time.</summary>
	public static void Restart()
	{
		GameHost.Start();
	}
}
