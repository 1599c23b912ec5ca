/*
 * A damageable prop that adds itself to the game logic's destroyableObjects dictionary once that
 * instance exists. It removes itself on damage, disable or destroy. Damage pushes it away from the
 * sender, schedules its destruction four seconds later and disables the script. It reports itself
 * as a Foe in the Active state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Can : MonoBehaviour, I_ThisObjCanGetDamage
{

	private Rigidbody rb;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
	}
	
	public Vector3 GetCenterOfMass()
	{
		return rb.centerOfMass;
	}

	public Rigidbody GetActualRigidBody()
	{
		return rb;
	}

	public void GetDamage(float _damage, GameObject Sender, bool isHeadshot = false, bool isCrit = false)
	{
		ImOff();
		// The direction points from the sender to the can, so the force pushes the can away.
		var dir = transform.position - Sender.transform.position;
		rb.AddForce(dir.normalized * 500f);
		GameObject.Destroy(gameObject, 4);
        // Disabling triggers OnDisable, which calls ImOff again. This is harmless because ImOff
        // checks the key first.
        this.enabled = false;
    }

    public Fraction GetMyFraction()
    {
        return Fraction.Foe;
    }

    public MonoBehaviour GetScript()
    {
        return this;
    }

	public void OnEnable()
	{
		StartCoroutine(ImOn());
	}

	public void OnDisable()
	{
		ImOff();
	}

    public void OnDestroy()
    {
		ImOff();
    }

	private IEnumerator ImOn()
	{
		// The component may be enabled before the game logic exists, so registration waits frame
		// by frame.
		while (MainInGameLogic.GetInstance() == null)
		{
			yield return new WaitForEndOfFrame();
		}
		var desructableObjects = MainInGameLogic.GetInstance().mainvariables.destroyableObjects;
		// The guard avoids the exception Dictionary.Add throws on a duplicate key when the can is
		// re-enabled.
		if (!desructableObjects.ContainsKey(gameObject))
		{
			desructableObjects.Add(gameObject, this);
		}
	}

	private void ImOff()
	{
		if (MainInGameLogic.GetInstance() != null)
		{
			var desructableObjects = MainInGameLogic.GetInstance().mainvariables.destroyableObjects;
			if (desructableObjects.ContainsKey(gameObject))
			{
				desructableObjects.Remove(gameObject);
			}
		}
    }

    public CharacterStates GetCurrentCharacterState()
    {
        return CharacterStates.Active;
    }
}
