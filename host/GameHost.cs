// Unity's part for hosts and tests: registers the scenes, starts the game at preloadScene and delivers the
// player's actions (a Button's Inspector-wired onClick is a `call`).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
	const float FrameSeconds = 0.05f;

	/// <summary>Runs the game from its first scene until the main menu has started.</summary>
	public static void Start()
	{
		StandIn.Reset();
		Scenes.Register();
		SceneManager.LoadScene("preloadScene");
		for (int i = 0; i < 400 && !(SceneManager.GetActiveScene().name == "MainMenu" && MainMenuView.instance != null); i++)
			StandIn.Frame(FrameSeconds);
		Frames(10);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			StandIn.Frame(FrameSeconds);
	}

	/// <summary>One input line: call, frames, text. Returns what is printed.</summary>
	public static string Execute(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return null;
		switch (words[0])
		{
			case "frames":
				Frames(int.Parse(words[1]));
				return null;
			case "text":
				return Find(words[1]).GetComponent<Text>().text;
			case "call":
				object result = Call(Find(words[1]), words[2], words[3], words.Skip(4).ToArray());
				Frames(2);
				return result == null ? null : result.ToString();
			default:
				return "unknown: " + words[0];
		}
	}

	public static GameObject Find(string path)
	{
		GameObject found = GameObject.Find(path);
		if (found == null)
			throw new ArgumentException("no object " + path);
		return found;
	}

	/// <summary>Calls a public method of a component by name, the arguments converted to its parameters (a GameObject
	/// argument is given by its path, as the Inspector hands a scene object).</summary>
	public static object Call(GameObject target, string componentName, string methodName, params string[] args)
	{
		Component component = target.GetComponents<Component>().First(c => c.GetType().Name == componentName);
		MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
		object[] values = method.GetParameters()
			.Select((p, i) => p.ParameterType == typeof(GameObject) ? StandIn.Find(args[i]) : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture))
			.ToArray();
		return method.Invoke(component, values);
	}
}
