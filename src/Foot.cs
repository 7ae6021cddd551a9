using UnityEngine;

public class Foot : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Stops the foot collider from colliding with its parent's collider.
        Physics.IgnoreCollision(collider, transform.parent.collider);
	}
}
