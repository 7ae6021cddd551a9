/*
 * On its first collision, destroys the other object's Rigidbody and then removes itself.
 */
using UnityEngine;

public class RemoveRigidbody : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision) {
		Destroy(collision.transform.rigidbody);
		Destroy(this);
	}
}
