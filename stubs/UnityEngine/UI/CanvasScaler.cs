// Stand-in for Unity's UnityEngine.UI.CanvasScaler (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
