/*
 * Each frame, rotates the target about rotationVector by speed degrees per second, and does
 * nothing when no target is set.
 */
using UnityEngine;

public class JustRotate : MonoBehaviour {
	public Vector3 rotationVector;
	public Transform targetTransform;
	public float speed;

	void Update () {
		if (targetTransform != null)
			targetTransform.Rotate (rotationVector, Time.deltaTime * speed);
	}
}
