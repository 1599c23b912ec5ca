// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (engine), written from the game's calls.
namespace UnityEngine.EventSystems
{
    /// <summary>The last enabled EventSystem is current; it keeps the selected object.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
                current = null;
            base.OnDisable();
        }
    }
}
