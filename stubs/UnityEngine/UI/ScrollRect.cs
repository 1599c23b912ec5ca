// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine), written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A drag or scroll moves the content by the event's delta.</summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public RectTransform content;

        private bool m_Dragging;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Dragging)
                Move(eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        public virtual void OnScroll(PointerEventData data)
        {
            Move(data.scrollDelta);
        }

        private void Move(Vector2 delta)
        {
            if (content == null)
                return;
            content.anchoredPosition = content.anchoredPosition + delta;
        }
    }
}
