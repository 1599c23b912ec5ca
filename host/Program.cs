// The start: what Unity's player does for the game. Loads the first scene, runs frames, and reads the player's
// actions from standard input, one a line (see README).
using System;

public static class Program
{
	public static void Main()
	{
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			string answer = GameHost.Execute(line);
			if (!string.IsNullOrEmpty(answer))
				Console.WriteLine(answer);
		}
	}
}
