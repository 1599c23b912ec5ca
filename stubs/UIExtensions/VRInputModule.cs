// Stand-in for the Unity UI Extensions plug-in's UnityEngine.UI.Extensions.VRInputModule, written from the game's calls.
namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// A submit clicks the Button on the object, if it has one.
    /// </summary>
    public class VRInputModule : MonoBehaviour
    {
        public static Vector3 cursorPosition;

        public static void PointerEnter(GameObject obj)
        {
        }

        public static void PointerExit(GameObject obj)
        {
        }

        public static void PointerSubmit(GameObject obj)
        {
            Button button = obj.GetComponent<Button>();
            if (button != null)
                button.onClick.Invoke();
        }
    }
}
