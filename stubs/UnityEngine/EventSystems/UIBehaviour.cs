// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour (engine), written from the game's calls.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; subclasses override OnEnable/OnDisable and call base.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
}
