using UnityEngine;

/// <summary>
/// Switches between a PlatformCharacterMotor and a PhysicsCharacterMotor at runtime; only one motor
/// field is set at a time, chosen by the platform flag.
/// </summary>
[AddComponentMenu ("Character/Input Controller")]
public class InputController : MonoBehaviour {

	private PhysicsCharacterMotor	motor;
	private PlatformCharacterMotor	platMotor;
	public bool					platform;
	private Transform				legs;
	public bool					canControl = true;
	public float				maxRotationSpeed = 360.0f; 
	
	// Use this for initialization
	private void Awake() {
		// Runs before Start of the other scripts, so the chosen motor exists before grounded() or
		// velocity() are called on it.
		usePlatformMotor(platform);
		legs = transform.FindChild("Legs");
	}
	
	// Update is called once per frame
	private void Update () {
		if(Screen.lockCursor && canControl) {

			// Inputs, replace with your own version if you want
			Vector3 inputVector = new Vector3(Input.GetAxis("Horizontal") , Input.GetAxis("Vertical"), 0);
			
			// If there's any input beyond gamepad/keyboard
			if(inputVector.magnitude > 1.0f)
				inputVector = inputVector.normalized;
			
			
			//Smoothed Velocity
			inputVector = inputVector.normalized*(Mathf.Pow(inputVector.magnitude, 2));
			
			// worldspace-not-orbit-camera implementation		
			inputVector = transform.rotation * inputVector;
			
			//Rotate upwards to line up with normal of plane
			Quaternion upRotation = Quaternion.FromToRotation(transform.forward*-1, transform.up);
			inputVector = upRotation*inputVector;
			
			//Remember old legs rotation in case the player is idle again
			Quaternion oldLegsRotation = legs.rotation;
			
			//Rotate player model always.
			transform.rotation = FaceDirection(transform,Camera.main.transform.forward);
			// Threshold of 0.01 on squared length means inputs shorter than 0.1 leave the legs
			// facing where they were.
			if(inputVector.sqrMagnitude > 0.01) {
				legs.rotation = FaceDirection(legs, inputVector);
				
			} else {
				legs.rotation = oldLegsRotation;
			}
			// The platform motor takes a world-space direction, while the physics motor is given
			// the direction back in the player's local space.
			if(platform) {
				platMotor.inputMoveDirection = inputVector;
				platMotor.inputJump = Input.GetButton("Jump");
			} else {
				inputVector = Quaternion.Inverse(transform.rotation) * inputVector;
				motor.desiredMovementDirection = inputVector;
			}
		}
	}
	
	public bool grounded() {
		if(platform) {
			return platMotor.grounded;
		} else {
			return motor.grounded;
		}
	}
	
	public void resetVelocity() {
		if(platform){
			platMotor.inputMoveDirection = Vector3.zero;
			platMotor.inputJump = false;
			platMotor.SetVelocity(Vector3.zero);
		} else {
			Debug.Log ("Can't set velocity on PhysicsCharacterMotor.");
		}
	}
	
	public Vector3 velocity() {
		if(platform) {
			return platMotor.movement.velocity;
		} else {
			return rigidbody.velocity;
		}
	}
	
	/// <summary>
	/// Removes the other motor's components first, so calling with the current mode only takes up
	/// the motor already there; Destroy is deferred to the end of the frame.
	/// </summary>
	public void usePlatformMotor(bool usePlatform) {
		
		if(usePlatform) {
			if(GetComponent<PhysicsCharacterMotor>()) {
				Destroy (GetComponent<PhysicsCharacterMotor>());
				Destroy (rigidbody);
				Destroy(collider);
			}
			if(!GetComponent<PlatformCharacterMotor>()) {
				platMotor = gameObject.AddComponent<PlatformCharacterMotor>();
				CharacterController c = GetComponent<CharacterController>();
				// Radius 0.3 matches the capsule radius used by the physics motor.
				c.radius = 0.3f;
				c.stepOffset = 0.5f;
				platMotor.movingPlatform.movementTransfer = PlatformCharacterMotor.MovementTransferOnJump.PermaTransfer;
				
				platform = true;
			}
			platMotor = GetComponent<PlatformCharacterMotor>();
			
		}
		if(!usePlatform) {
			if(GetComponent<PlatformCharacterMotor>()) {
				Destroy (GetComponent<PlatformCharacterMotor>());
				Destroy (GetComponent<CharacterController>());
			}
			if(!GetComponent<PhysicsCharacterMotor>()) {
				motor = gameObject.AddComponent<PhysicsCharacterMotor>();
				CapsuleCollider c = GetComponent<CapsuleCollider>();
				c.radius = 0.3f;
				c.height = 2;
				rigidbody.mass = 100.0f;
				rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
				platform = false;
			}
			motor = GetComponent<PhysicsCharacterMotor>();
		}
	}
	
	/// <summary>
	/// Turns at most maxRotationSpeed degrees per second, e.g. 360 at 60 fps gives 6 degrees a
	/// frame, keeping the result level with t.up.
	/// </summary>
	private Quaternion FaceDirection(Transform t, Vector3 direction) {

		//Rotate player model
		Vector3 playerDirection = ConstantSlerp(t.forward,direction,maxRotationSpeed*Time.deltaTime);
		playerDirection = ProjectOntoPlane(playerDirection,t.up);
		t.rotation = Quaternion.LookRotation(playerDirection, t.up);
		return t.rotation;
	}
	
	private Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal) {
		return v - Vector3.Project(v,normal);
	}
	
	private Vector3 ConstantSlerp(Vector3 from, Vector3 to, float angle) {
        // When from and to are equal the angle is 0, the division gives infinity and Min clamps it
        // to 1.
        float value = Mathf.Min(1, angle / Vector3.Angle(from, to));
        return Vector3.Slerp(from, to, value);
    }
}
