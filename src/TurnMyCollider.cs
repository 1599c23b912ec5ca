/*
 * Enables or disables every collider on this object. It also builds a shot result that names the
 * root object and uses this object's name as the hit body part, with no bullet trace.
 */
using UnityEngine;

public class TurnMyCollider : MonoBehaviour {

	public void TurnCollider(bool _state)
    {
        Collider[] coliders = GetComponents<Collider>();

        foreach (Collider c in coliders)
        {
            c.enabled = _state;
        }
    }

    public ShotResult GetShotResult()
    {
        return new ShotResult
        {
            rootGameObject = transform.root.gameObject,
            hitBodyPart = gameObject.name,
            needToShowBullitTrace = false
        };
    }
}
