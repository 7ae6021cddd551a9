/*
 * Breaks a structure apart when a Player enters the trigger: AddRigidbody is broadcast once
 * through this object's hierarchy. A receiver with isParent set detaches its children and destroys
 * its object. A receiver without a Rigidbody waits a random 0.05–0.7 s, adds one, and removes this
 * script three seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AddRigidBody : MonoBehaviour
{
	public bool isParent;
	private float randomRange;
	private bool sentMessage;
	
	public virtual IEnumerator AddRigidbody()
	{
		if (isParent)
		{
			yield return new WaitForFixedUpdate();
			transform.DetachChildren();
			Destroy(gameObject);
			print("killed parent");
		}
		if (!rigidbody)
		{
			print("added body");
			randomRange = Random.Range(0.05f, 0.7f);
			yield return new WaitForSeconds(randomRange);
			gameObject.AddComponent(typeof(Rigidbody));
			yield return new WaitForSeconds(3f);
			Destroy(this);
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (rigidbody)
		{
			// The same random value goes on all three axes and is drawn again every physics step.
			randomRange = Random.Range(0.5f, 3f);
			rigidbody.AddTorque(randomRange, randomRange, randomRange);
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			SendMessage();
		}
	}
	
	public virtual void SendMessage()
	{
		if (!sentMessage)
		{
			BroadcastMessage("AddRigidbody");
			sentMessage = true;
		}
	}
}
