/*
 * Passes trigger enter, exit and stay events from this collider to every ITriggersOperations
 * component on this object or its parents. Those components are found once, in Start.
 */
using UnityEngine;

public class TriggerSwitcher : MonoBehaviour {

	private ITriggersOperations[] triggerOperations;

	void Start()
	{
		triggerOperations= GetComponentsInParent<ITriggersOperations> ();
	}

	
	void OnTriggerEnter(Collider _collider)
	{
		foreach (ITriggersOperations obj in triggerOperations) {
			obj.TriggerEnter (_collider);
		}
	}
	
	void OnTriggerExit(Collider _collider)
	{
		foreach (ITriggersOperations obj in triggerOperations) {
			obj.TriggerExit (_collider);
		}
    }

	void OnTriggerStay(Collider _collider)
	{
		foreach (ITriggersOperations obj in triggerOperations) {
			obj.TriggerStay (_collider);
		}
    }
}
