using UnityEngine;

/// <summary>
/// The base of PhysicsCharacterMotor: the movement the input asks for and the jump settings, which
/// the motor applies in its own FixedUpdate.
/// </summary>
public class CharacterMotor : MonoBehaviour {

	// Speed in units per second at full input.
	public float maxSpeed = 6.0f;
	// The most the velocity may change in one step.
	public float maxVelocityChange = 10.0f;
	public bool canJump = true;
	public float jumpHeight = 2.0f;
	public float gravity = 9.81f;
	
	public bool grounded = false;
	public bool jumping = false;
	
	// Set by InputController, in the character's local space.
	public Vector3 desiredMovementDirection = Vector3.zero;
	
	// The desired direction turned to world space, times the motor's speed.
	public Vector3 desiredVelocity {
		get {
			return transform.rotation * desiredMovementDirection * maxSpeed;
		}
	}
}
