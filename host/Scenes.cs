// The scenes the game loads by name, built as Unity would load them from the scene files: root objects with the
// project's components and the named children the code looks up. References that a scene sets in the Inspector and
// that no job reads for data are blank placeholders named after their fields (Wire).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	public static void Register()
	{
		SceneManager.Register("preloadScene", () => Root("Preloader", null, typeof(Preloader)));
		SceneManager.Register("EntryPoint", EntryPoint);
		SceneManager.Register("loadingscene", () => Root("LoadingSceneObject", null, typeof(LoadingSceneObject)));
		SceneManager.Register("MainMenu", MainMenu);
		RegisterLevels();
	}

	/// <summary>A scene root with its components, wired, then activated (Awake and OnEnable run then).</summary>
	static GameObject Root(string name, Action<GameObject> content, params Type[] components)
	{
		GameObject root = new GameObject(name, typeof(RectTransform));
		root.SetActive(false);
		foreach (Type type in components)
			root.AddComponent(type);
		if (content != null)
			content(root);
		foreach (Component component in root.GetComponents<Component>())
			Wire(component, root, 3);
		root.SetActive(true);
		return root;
	}

	/// <summary>Fills a component's unassigned serialized references with blank objects named after the fields;
	/// a field of one of the game's own component types is pointed at the one the scene already holds.</summary>
	static void Wire(object owner, GameObject host, int depth)
	{
		if (depth < 0)
			return;
		for (Type type = owner.GetType(); type != null && type != typeof(object) && !(type.Namespace ?? "").StartsWith("UnityEngine"); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsNotSerialized && !field.IsDefined(typeof(HideInInspector));
				if (!serialized || field.GetValue(owner) != null && !(field.GetValue(owner) is UnityEngine.Object o && o == null))
					continue;
				object value = Blank(field.FieldType, field.Name, host, depth);
				if (value != null)
					field.SetValue(owner, value);
			}
		}
	}

	static object Blank(Type type, string name, GameObject host, int depth)
	{
		if (type == typeof(GameObject))
			return Child(host, name);
		if (type == typeof(Transform) || type == typeof(RectTransform))
			return Child(host, name).transform;
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (type.IsAbstract)
				return null;
			Component existing = (type.Namespace ?? "").StartsWith("UnityEngine") ? null : host.transform.root.GetComponentInChildren(type, true);
			if (existing != null)
				return existing;
			GameObject child = Child(host, name);
			Component added = child.AddComponent(type);
			Wire(added, child, depth - 1);
			return added;
		}
		if (type == typeof(string))
			return "";
		if (type.IsArray)
			return Array.CreateInstance(type.GetElementType(), 0);
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
			return Activator.CreateInstance(type);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsClass && type.IsSerializable && type.Assembly == typeof(Preloader).Assembly)
		{
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			object made = Activator.CreateInstance(type);
			if (made is UnityEngine.Object asset)
				asset.name = name;
			else
				Wire(made, host, depth);
			return made;
		}
		return null;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name, typeof(RectTransform));
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
