/*
 * Relays pointer click, down and up from the EventSystem to inspector-assigned UnityEvents,
 * passing this GameObject so one handler can tell its senders apart.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class MouseEvents : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    public OnMouseClickEvent OnMouseClick;

    /// <summary>
    /// Concrete subclasses of UnityEvent&lt;GameObject&gt; so Unity can serialize them in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class OnMouseClickEvent : UnityEvent<GameObject>
    {
    }

    [SerializeField]
    public OnMouseDownEvent OnMouseDown;

    [Serializable]
    public class OnMouseDownEvent : UnityEvent<GameObject>
    {
    }

    [SerializeField]
    public OnMouseUpEvent OnMouseUp;

    [Serializable]
    public class OnMouseUpEvent : UnityEvent<GameObject>
    {
    }

    /// <summary>
    /// Unassigned events are skipped, and the methods are virtual so subclasses can add behavior.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (OnMouseClick != null) OnMouseClick.Invoke(gameObject);
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (OnMouseDown != null) OnMouseDown.Invoke(gameObject);
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        if (OnMouseUp != null) OnMouseUp.Invoke(gameObject);
    }
}
