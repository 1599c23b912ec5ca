// Stand-in for Unity's UnityEngine.UI.Outline (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Outline : UIBehaviour
    {
    }
}
