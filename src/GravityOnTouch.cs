using UnityEngine;

// this dosnt fire when you stand still, it has to be kinetic
public class GravityOnTouch : MonoBehaviour {

	void Awake() {
		// Forced to a trigger so touching it passes through; the parent needs a rigidbody.
		collider.isTrigger = true;
	}
	
	void OnTriggerEnter() {
		transform.parent.rigidbody.useGravity = true;
		// Removes itself so gravity is switched on only once.
		Destroy(gameObject);
	}
}
