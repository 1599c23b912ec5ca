// Stand-in for Unity's UnityEngine.UI.Selectable (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
