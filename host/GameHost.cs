// Unity's part for hosts and tests: registers the scenes, starts the game at preloadScene and delivers the
// player's actions: taps and drags as Unity's EventSystem delivers them, and a Button's Inspector-wired onClick as a
// `call`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
	const float FrameSeconds = 0.05f;

	/// <summary>The pointers held down (down .. up), by the object pressed.</summary>
	static readonly Dictionary<GameObject, PointerEventData> pointers = new Dictionary<GameObject, PointerEventData>();

	/// <summary>Runs the game from its first scene until the main menu has started.</summary>
	public static void Start()
	{
		StandIn.Reset();
		pointers.Clear();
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

	/// <summary>One input line (see README). Returns what is printed; a line that fails throws.</summary>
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
			case "get":
				Component component = ComponentOf(Find(words[1]), words[2], false);
				MemberInfo member = component.GetType().GetMember(words[3], BindingFlags.Public | BindingFlags.Instance).First();
				object value = member is FieldInfo field ? field.GetValue(component) : ((PropertyInfo)member).GetValue(component);
				return value == null ? "null" : value.ToString();
			case "call":
				StandIn.RunStarts();
				object result = Call(Find(words[1]), words[2], words[3], words.Skip(4).ToArray());
				Frames(2);
				return result == null ? null : result.ToString();
			case "click":
				StandIn.RunStarts();
				Click(Find(words[1]));
				Frames(2);
				return null;
			case "down":
			case "drag":
			case "up":
				StandIn.RunStarts();
				Pointer(words[0], Find(words[1]), new Vector2(float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture)));
				return null;
			case "focus":
				StandIn.Pause(!bool.Parse(words[1]));
				Frames(2);
				return null;
			default:
				throw new ArgumentException("unknown: " + words[0]);
		}
	}

	/// <summary>An active object by path, as GameObject.Find takes it; a part "name#n" is the n-th active object of
	/// that name there (from 1).</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		IEnumerable<Transform> found = Named(UnityEngine.Object.FindObjectsOfType<Transform>(), parts[0]);
		foreach (string part in parts.Skip(1))
			found = found.SelectMany(parent => Named(Enumerable.Range(0, parent.childCount).Select(parent.GetChild), part)).ToArray();
		Transform first = found.FirstOrDefault();
		if (first == null)
			throw new ArgumentException("no object " + path);
		return first.gameObject;
	}

	static IEnumerable<Transform> Named(IEnumerable<Transform> objects, string part)
	{
		string[] name = part.Split('#');
		IEnumerable<Transform> named = objects.Where(t => t.gameObject.activeInHierarchy && t.name == name[0]);
		return name.Length == 1 ? named : named.Skip(int.Parse(name[1]) - 1).Take(1);
	}

	/// <summary>A tap: the object becomes the selected one, and gets pointer down, up and click at its position.</summary>
	static void Click(GameObject target)
	{
		if (EventSystem.current != null)
			EventSystem.current.SetSelectedGameObject(target);
		PointerEventData data = new PointerEventData(EventSystem.current) { position = target.transform.position };
		Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(data));
		Send<IPointerUpHandler>(target, handler => handler.OnPointerUp(data));
		Send<IPointerClickHandler>(target, handler => handler.OnPointerClick(data));
	}

	/// <summary>A pointer pressed on an object, dragged to and released at screen points; one pointer an object.</summary>
	static void Pointer(string action, GameObject target, Vector2 position)
	{
		PointerEventData data;
		if (action == "down" || !pointers.TryGetValue(target, out data))
			pointers[target] = data = new PointerEventData(EventSystem.current);
		data.position = position;
		if (action == "down")
			Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(data));
		else if (action == "drag")
			Send<IDragHandler>(target, handler => handler.OnDrag(data));
		else
		{
			pointers.Remove(target);
			Send<IPointerUpHandler>(target, handler => handler.OnPointerUp(data));
		}
	}

	/// <summary>An event goes to the handlers of the nearest object, from the target up, that has an enabled one.</summary>
	static void Send<T>(GameObject target, Action<T> handle)
	{
		for (Transform t = target.transform; t != null; t = t.parent)
		{
			T[] handlers = t.GetComponents<T>().Where(handler => ((Behaviour)(object)handler).isActiveAndEnabled).ToArray();
			foreach (T handler in handlers)
				handle(handler);
			if (handlers.Length > 0)
				return;
		}
	}

	/// <summary>A component by the name of its type or of a base type; with fromScene, one the scene holds (not one
	/// the game's code added at run time).</summary>
	static Component ComponentOf(GameObject target, string componentName, bool fromScene)
	{
		foreach (Component component in target.GetComponents<Component>())
			for (Type type = component.GetType(); type != null; type = type.BaseType)
				if (type.Name == componentName && (!fromScene || StandIn.FromScene(component)))
					return component;
		throw new ArgumentException("no " + componentName + (fromScene ? " in the scene" : "") + " at " + target.name);
	}

	/// <summary>Calls a public method of a scene component by name, the arguments converted to its parameters (a
	/// GameObject argument is given by its path, as the Inspector hands a scene object). A method that scene buttons
	/// are wired to is refused while none of them is active and interactable.</summary>
	public static object Call(GameObject target, string componentName, string methodName, params string[] args)
	{
		Component component = ComponentOf(target, componentName, true);
		Button[] wired = UnityEngine.Object.FindObjectsOfType<Button>(true).Where(button => button.onClick.CallsPersistent(component, methodName)).ToArray();
		if (wired.Length > 0 && !wired.Any(button => button.isActiveAndEnabled && button.interactable))
			throw new InvalidOperationException(componentName + "." + methodName + ": its button is hidden or not interactable");
		MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
		object[] values = method.GetParameters()
			.Select((p, i) => p.ParameterType == typeof(GameObject) ? StandIn.Find(args[i]) : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture))
			.ToArray();
		return method.Invoke(component, values);
	}
}
