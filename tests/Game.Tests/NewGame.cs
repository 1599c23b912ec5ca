using System;
using System.IO;

/// <summary>Starts the game as the host does, on a save folder of its own, removed when the next test starts or the run ends.</summary>
public static class NewGame
{
	static string dataDir;

	static NewGame()
	{
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => Remove();
	}

	public static string Start(string network = null)
	{
		// The game of the test before closes first, so that its last saves (RealtimeTimer.OnDestroy) go to its own folder; then that folder goes.
		UnityEngine.StandIn.Reset();
		Remove();
		UnityEngine.Random.InitState(1);
		dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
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

	static void Remove()
	{
		if (dataDir != null)
			Directory.Delete(dataDir, true);
	}
}
