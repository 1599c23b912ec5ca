// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>The pointer events carry no drag or scroll distance here, so the content stays where it is.</summary>
    public class ScrollRect : UIBehaviour
    {
        public void OnBeginDrag(PointerEventData eventData) { }

        public void OnDrag(PointerEventData eventData) { }

        public void OnEndDrag(PointerEventData eventData) { }

        public void OnScroll(PointerEventData data) { }
    }
}
