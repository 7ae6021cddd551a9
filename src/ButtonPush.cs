/*
 * Pushes the button down while a collider named Crate or Player(Clone) touches it. Update raises
 * it at one unit per second until it reaches height 0.25.
 */
using UnityEngine;

public class ButtonPush : MonoBehaviour {
	
	bool isPushed = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newPosition = transform.position;
		
		if (!isPushed) {
			
			if (transform.position.y < 0.25){
				newPosition.y += Time.deltaTime * 1.0f;
				transform.position = newPosition;
			}
		}
	}
	

	void OnCollisionStay(Collision collisionInfo) {
		Vector3 newPosition = transform.position;
		
        foreach (ContactPoint contact in collisionInfo.contacts) {
            Debug.DrawRay(contact.point, contact.normal * 10, Color.white);
			
			Debug.Log(contact.otherCollider.name);
			if (contact.otherCollider.name == "Crate" || contact.otherCollider.name == "Player(Clone)"){
				// The button moves once per matching contact point, so several contacts sink it
				// faster within one step.
				newPosition.y += Time.deltaTime * -1;
				transform.position = newPosition;
			}
		}
	}
}
