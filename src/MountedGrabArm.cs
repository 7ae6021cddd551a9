/*
 * Puts the hinge's connected body on the Held Object layer at start and restores its earlier layer
 * when disabled.
 */
using UnityEngine;

public class MountedGrabArm : MonoBehaviour {

	private LayerMask oldLayer;
	// Use this for initialization
	void Start () {
		oldLayer = hingeJoint.connectedBody.gameObject.layer;
		  hingeJoint	.connectedBody.gameObject.layer = LayerMask.NameToLayer("Held Object");
	}
	 void OnDisable() {
			if(hingeJoint.connectedBody) {
				hingeJoint.connectedBody.gameObject.layer = oldLayer;
			}
		}
}
