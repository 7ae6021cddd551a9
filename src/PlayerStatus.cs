using UnityEngine;

public class PlayerStatus : MonoBehaviour {

	private Mouse mouse; // Camera follow script
	
	// Checkpoint informaton
	Vector3 respawnPoint = new Vector3(0,1,0);
	Quaternion respawnDirection = Quaternion.identity;
	
	private InputController motor; // Movement controller
	
	
	/// <summary>
	/// mouse stays null if the camera lacks the script, and Respawn will then fail at ResetPos.
	/// </summary>
	void Awake () {
		// Locate camera controller
		mouse = GameObject.Find("Main Camera").GetComponent<Mouse>();
		
		if (!mouse) {
			Debug.Log("Cant find mouse script attached to camera.");
		}
		
		// Locate movement controller
		motor = GetComponent<InputController> ();
	}
	
	// Perform actions when player is killed
	public void Die() {
		Respawn();
	}
	
	// Move player to respawn point
	public void Respawn() {
		// Reset velocity
		motor.resetVelocity();
		
		// Reset position and direction
		transform.position = respawnPoint;
		transform.rotation = respawnDirection;
		// Camera is turned to match the respawn rotation so view and facing agree after a respawn.
		mouse.ResetPos(respawnDirection);
	}
	
	// Set the players respawn point
	public void SetRespawn(Vector3 location, Quaternion rotation) {
		// The stored point is raised 1.5 above the given location; GetRespawn subtracts the same
		// 1.5, so both must change together.
		respawnPoint = location;
		
		// Shift respawn height half the character height up
		respawnPoint.y += 1.5f;
		
		respawnDirection = rotation;
	}
	
	// Return respawn point
	public Vector3 GetRespawn() {
		return respawnPoint - new Vector3(0,1.5f,0);
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		Rigidbody collidedRigidbody = hit.collider.attachedRigidbody;
		
		// If Rigidbody is null or rigidbody object is kinematic return.
		if (collidedRigidbody == null || collidedRigidbody.isKinematic) {
			return;
		}

		// We dont want to push objects "below" us (normally the ground)
		if (hit.moveDirection.y < -0.3f) {
			return;
		}
		
		// Ignore object with gravity
		if (collidedRigidbody.useGravity) {
			return;
		}
	}
	
}
