using UnityEngine;

/// <summary>
/// Moves the player's CharacterController: walks along inputMoveDirection (world space) at its speed,
/// falls under gravity, jumps from the ground and rides the platform it stands on.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("Character/Platform Character Motor")]
public class PlatformCharacterMotor : MonoBehaviour {

	// Set by InputController each frame.
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	
	public bool grounded = false;
	
	[System.Serializable]
	public class CharacterMotorMovement {
		public float maxSpeed = 6.0f;
		public float gravity = 20.0f;
		public float maxFallSpeed = 20.0f;
		public float jumpHeight = 1.0f;
		// The velocity of the last step.
		[System.NonSerialized]
		public Vector3 velocity;
	}
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	
	public enum MovementTransferOnJump {
		None,			// The platform's velocity is dropped when jumping off it.
		PermaTransfer	// The platform's velocity is kept until landing.
	}
	
	[System.Serializable]
	public class CharacterMotorMovingPlatform {
		public MovementTransferOnJump movementTransfer = MovementTransferOnJump.None;
		// The ground the character stands on, or null in the air.
		[System.NonSerialized]
		public Transform activePlatform;
		[System.NonSerialized]
		public Vector3 platformVelocity;
		[System.NonSerialized]
		public Vector3 lastPosition;
	}
	public CharacterMotorMovingPlatform movingPlatform = new CharacterMotorMovingPlatform();
	
	private CharacterController controller;
	private Transform groundHit;
	// Platform velocity carried after a jump, until landing.
	private Vector3 transferredVelocity = Vector3.zero;
	
	void Awake () {
		controller = GetComponent<CharacterController>();
	}
	
	void FixedUpdate () {
		// Ride the platform by as much as it moved since the last step.
		movingPlatform.platformVelocity = Vector3.zero;
		if(movingPlatform.activePlatform) {
			Vector3 moved = movingPlatform.activePlatform.position - movingPlatform.lastPosition;
			movingPlatform.platformVelocity = moved / Time.deltaTime;
			if(moved != Vector3.zero) {
				controller.Move(moved);
			}
		}
		
		Vector3 velocity = inputMoveDirection * movement.maxSpeed;
		velocity.y = movement.velocity.y;
		if(grounded) {
			velocity.y = 0;
			transferredVelocity = Vector3.zero;
			if(inputJump) {
				// Launch speed sqrt(2gh) reaches jumpHeight.
				velocity.y = Mathf.Sqrt(2 * movement.jumpHeight * movement.gravity);
				if(movingPlatform.movementTransfer == MovementTransferOnJump.PermaTransfer) {
					transferredVelocity = movingPlatform.platformVelocity;
					velocity.y += transferredVelocity.y;
					transferredVelocity.y = 0;
				}
			}
		}
		velocity.y = Mathf.Max(velocity.y - movement.gravity * Time.deltaTime, -movement.maxFallSpeed);
		velocity += transferredVelocity;
		movement.velocity = velocity;
		
		groundHit = null;
		controller.Move(velocity * Time.deltaTime);
		grounded = controller.isGrounded;
		
		movingPlatform.activePlatform = grounded ? groundHit : null;
		if(movingPlatform.activePlatform) {
			movingPlatform.lastPosition = movingPlatform.activePlatform.position;
		}
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// Ground is what pushed the controller up.
		if(hit.normal.y > 0.5f) {
			groundHit = hit.collider.transform;
		}
	}
	
	public void SetVelocity (Vector3 velocity) {
		grounded = false;
		movement.velocity = velocity;
		transferredVelocity = Vector3.zero;
	}
}
