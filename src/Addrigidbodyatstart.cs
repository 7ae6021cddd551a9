/*
 * On the first Update, starts one coroutine that waits a random delay plus addTime, adds a
 * Rigidbody and removes this script three seconds later; meanwhile FixedUpdate spins any body with
 * random torque.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Addrigidbodyatstart : MonoBehaviour
{
	private bool addRigidbody;
	private int randomRange;
	public float addTime;
	
	public Addrigidbodyatstart() : base()
	{
		addRigidbody = true;
	}
	
	public virtual void Update()
	{
		if (addRigidbody)
		{
			StartCoroutine(AddRigidBody());
			addRigidbody = false;
		}
	}
	
	public virtual IEnumerator AddRigidBody()
	{
		// The cast truncates, so the random part is a whole number of seconds: 2.7 becomes 2.
		randomRange = (int)Random.Range(0.1f, 3f);
		yield return new WaitForSeconds(randomRange + addTime);
		gameObject.AddComponent(typeof(Rigidbody));
		yield return new WaitForSeconds(3f);
		Destroy(this);
	}
	
	public virtual void FixedUpdate()
	{
		if (rigidbody)
		{
			randomRange = (int)Random.Range(0.5f, 3f);
			rigidbody.AddTorque(randomRange, randomRange, randomRange);
		}
	}
}
