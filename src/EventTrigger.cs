using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A level event zone. A child collider with TriggerSwitcher relays its trigger events here; the
/// first object of activatorType that enters activates the event, and onActivate receives an
/// ActivationData carrying data (ScenarioManager.AddWave(object) takes one with a Wave).
/// </summary>
public class EventTrigger : MonoBehaviour, ITriggersOperations
{
    public class ActivationData
    {
        public EventTrigger Sender;
        public object Data;

        public ActivationData(EventTrigger _sender, object _data)
        {
            Sender = _sender;
            Data = _data;
        }
    }

    [Serializable]
    public class ActivationEvent : UnityEvent<object>
    {
    }

    public ObjectTriggerType activatorType = ObjectTriggerType.MainHero;
    public ActivationEvent onActivate;
    /// <summary>
    /// Handed on in ActivationData.Data.
    /// </summary>
    public object data;

    public bool IsEventActivated { get; private set; }

    public void TriggerEnter(Collider _collider)
    {
        I_GetObjectTriggerType triggerType = _collider.GetComponentInParent<I_GetObjectTriggerType>();
        if (triggerType != null && triggerType.GetTriggerType() == activatorType)
        {
            Activate();
        }
    }

    public void TriggerExit(Collider _collider)
    {
    }

    public void TriggerStay(Collider _collider)
    {
    }

    /// <summary>
    /// Activates once; later calls do nothing.
    /// </summary>
    public void Activate()
    {
        if (IsEventActivated)
        {
            return;
        }
        IsEventActivated = true;
        if (onActivate != null)
        {
            onActivate.Invoke(new ActivationData(this, data));
        }
    }
}
