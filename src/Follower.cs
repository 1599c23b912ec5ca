using UnityEngine;

/// <summary>
/// Class setups objects to follow it
/// </summary>
public class Follower : MonoBehaviour
{
	private GameObject _followObject;
	private float moveInertia = 0.8f;
	private float rotateInertia = 0.8f;

	/// <summary>
	/// getter and setter to follwing object transform
	/// </summary>
	/// <value>The follow object.</value>
	GameObject followObject
	{
		get
		{
			return _followObject;
		}
		set
		{
			_followObject = value;
		}
	}

	void Start()
	{
	}

	public void SetupFollowObject(GameObject _go)
	{
		followObject = _go;
	}

	/// <summary>
	/// Moves 20% of the remaining gap each physics step (inertia 0.8), so the follower trails and
	/// eases in.
	/// </summary>
	void FixedUpdate()
	{
		if (followObject != null)
		{
			transform.position = Vector3.Lerp(transform.position, followObject.transform.position, 1 - moveInertia);
			transform.rotation = Quaternion.Lerp(transform.rotation, followObject.transform.rotation, 1 - rotateInertia);
		}
	}
}
