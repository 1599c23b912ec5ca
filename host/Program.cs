// The start: what Unity's player does for the game. Loads the first scene, runs frames, and reads the player's
// actions from standard input, one a line (see README).
using System;
using System.Reflection;

public static class Program
{
	public static void Main()
	{
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				string answer = GameHost.Execute(line);
				if (!string.IsNullOrEmpty(answer))
					Console.WriteLine(answer);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
			}
		}
		// The player quits: every object is destroyed, so OnDestroy runs, as in Unity.
		UnityEngine.StandIn.Reset();
	}
}
