/*
 * Finds each control type's Controller once by searching the MainController hierarchy for the
 * child named in Defaults.ControllerTypeToString, then answers lookups by name or type with a
 * linear scan of the cached array.
 */
using UnityEngine;

/// <summary>
/// Lazy singleton that maps each controller type to the Controller on its named child under
/// MainController.instance. MainController.instance must exist on first access. The table is built
/// again when the MainController it was built from is gone (a level loaded again).
/// </summary>
public class InputControllersCacher
{
	private static InputControllersCacher _instance;
	/// <summary>
	/// One row per type: the child name searched for, the type, and the Controller found there, or
	/// null if no such child exists.
	/// </summary>
	struct ControllerDetail
	{
		public Controller controller;
		public string name;
		public MainController.ControllerType type;
	}
	ControllerDetail[] allcontrollers;
	Transform root;
	private InputControllersCacher()
	{
		// Every type listed must have an entry in Defaults.ControllerTypeToString, or the name
		// lookup below throws KeyNotFoundException.
		MainController.ControllerType[] allControllersTypes = new MainController.ControllerType[]
		{
			   MainController.ControllerType.CameraRotation,
			   MainController.ControllerType.JoysticPosition,
			   MainController.ControllerType.ShootWeapon,
			   MainController.ControllerType.ChangeWeapon,
			   MainController.ControllerType.ReloadWeapon,
			   MainController.ControllerType.Aim,
			   MainController.ControllerType.Hide,
			   MainController.ControllerType.ThrowGrenade,
			   MainController.ControllerType.FirstAid,
			   MainController.ControllerType.PaintGraffity
		};

		allcontrollers = new ControllerDetail[allControllersTypes.Length];
		root = MainController.instance.transform;

		for (int i = 0; i < allControllersTypes.Length; i++)
		{
			string controllerName = GetControllerStringNameByType(allControllersTypes[i]);
			allcontrollers[i].name = controllerName;
			allcontrollers[i].type = allControllersTypes[i];
			Transform t = root.SearchHierarchyForChild(controllerName);
			if (t != null)
			{
				allcontrollers[i].controller = t.GetComponent<Controller>();
			}
			else
			{
				allcontrollers[i].controller = null;
			}
		}


	}

	public static InputControllersCacher instance
	{
		get
		{

			// Unity's overloaded equality makes root compare as null once its object is destroyed,
			// which triggers a rebuild.
			if (_instance == null || _instance.root == null)
			{
				_instance = new InputControllersCacher();
			}
			return _instance;
		}

	}

	public Controller GetControllerByName(string _name)
	{
		for (int i = 0; i < allcontrollers.Length; i++)
		{
			// Exact, case-sensitive match; a null result may also mean the child was not found
			// when the table was built.
			if (allcontrollers[i].name == _name)
			{
				return allcontrollers[i].controller;
			}
		}
		return null;
	}
	public Controller GetControllerByType(MainController.ControllerType _type)
	{
		for (int i = 0; i < allcontrollers.Length; i++)
		{
			if (allcontrollers[i].type == _type)
			{
				return allcontrollers[i].controller;
			}
		}
		return null;
	}

	public string GetControllerStringNameByType(MainController.ControllerType _controllerType)
	{
		return Defaults.ControllerTypeToString[_controllerType];
	}
}
