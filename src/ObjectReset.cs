/*
 * Records the object's pose in Start; ResetToOriginal restores that pose and clears any Rigidbody
 * motion.
 */
using UnityEngine;

public class ObjectReset : MonoBehaviour {
	
	private Vector3 resetPosition;
	private Quaternion resetRotation;
	
	void Start() {
		resetPosition = transform.position;
		resetRotation = transform.rotation;
	}
	
	public void ResetToOriginal() {
		transform.position = resetPosition;
		transform.rotation = resetRotation;
		if(rigidbody) {
			// Clearing both velocities keeps it from carrying its old motion on after the reset.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
