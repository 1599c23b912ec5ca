/*
 * Forwards the begin-drag, drag, end-drag and scroll events this object receives to the ScrollRect
 * in MainScroll. Dragging or scrolling over this element therefore moves that scroll view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FixScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IEventSystemHandler {

    public ScrollRect MainScroll;
    public void OnBeginDrag(PointerEventData eventData)
    {
        MainScroll.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        MainScroll.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        MainScroll.OnEndDrag(eventData);
    }

    public void OnScroll(PointerEventData data)
    {
        MainScroll.OnScroll(data);
    }
}
