/*
 * Receives enter, exit and stay events for a Collider, matching Unity's trigger callbacks.
 */
using UnityEngine;

public interface ITriggersOperations
{
    void TriggerEnter(Collider _collider);
    void TriggerExit(Collider _collider);
    void TriggerStay(Collider _collider);
}
