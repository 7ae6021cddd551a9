using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class PhysicsCharacterMotor : CharacterMotor {
	
	public enum GravityType {
		System			= 0,
		Centric			= 1
	}
	
	public GravityType			gravitytype = new GravityType();
	
	// Find out what we can stand on
	public LayerMask		groundLayers = 1;
	
	void Awake () {
		// Rotation is steered by the code below, not by collisions.
		rigidbody.freezeRotation = true;
	}
	
	// This is the regular, planet gravity.
	// Always points "down" in relation to the world.
	void SystemGravity() {
		rigidbody.useGravity = true;
		Vector3 origin = transform.up;
		Vector3 target = -Physics.gravity.normalized;
		float angle = Vector3.Angle(origin,target);
		if(angle > .01) {
			Vector3 cross = Vector3.Cross(origin,target).normalized;
			Quaternion rotater = Quaternion.AngleAxis(angle,cross);
			transform.rotation = rotater * transform.rotation;
		}
	}
	
	// This is the Felicea gravity ball, circular gravity.
	// Make sure to guard against nulls.
	void AdjustToGravity() {
		rigidbody.useGravity = false;
		
		// Change the physics layer so the raycasts don't hit the character, remember old one to switch back.
		int oldLayer = gameObject.layer;
		// Layer 2 is Ignore Raycast, so the ground rays miss the character itself.
		gameObject.layer = 2;
					
		Vector3 origin = transform.up;

		// Speed for rotation smoothing.
		float speed = Mathf.Clamp01(Time.deltaTime * 5.0f);
		
		// Just in case the character is flying off a platform/wall, make sure they don't just spin
		// by rolling left/right/forward/backward with an average normal.
		RaycastHit hit;
		Vector3 target = Vector3.zero;
		
		int segments = 8;
		
		// Eight rays in a circle around the body, pushed ahead by the desired velocity; hit
		// normals are summed into an average up.
		for(int i=0;i<segments;i++) {
			//Circle around the right vector, offset toward forward velocity.
			Vector3 offset = transform.position + transform.up + Quaternion.AngleAxis(360*i/segments, transform.up)*(transform.right*0.5f) + desiredVelocity*0.2f;
			if(Physics.Raycast(offset, transform.up*-2.0f, out hit, 3.0f, groundLayers.value)) {
				target +=hit.normal;
			}
		}
		
		// Adding origin keeps the target near the current up when no ray hits.
		target = (origin + target).normalized;
		Vector3 newUp = (origin + target*speed).normalized;
		float angle = Vector3.Angle(origin,newUp);
		if(angle > .01) {
			Vector3 cross = Vector3.Cross(origin,newUp).normalized;
			Quaternion rotater = Quaternion.AngleAxis(angle,cross);
			transform.rotation = rotater * transform.rotation;
		}
		
		// Restore physics layer.
		gameObject.layer = oldLayer;
	}
	
	// Called every frame to update the velocity.
	// Mainly about jumping to overcome the difference between world gravity and the current gravity.
	void UpdateVelocity() {
		gravity = Physics.gravity.magnitude;
		
		Vector3 current = rigidbody.velocity;
		if(grounded) {
			current = ProjectOntoPlane(current,transform.up);
		}
		

		jumping = false;
		
		if(grounded) {
			Vector3 change = desiredVelocity-current;
			if(change.magnitude > maxVelocityChange) {
				change = change.normalized*maxVelocityChange;
			}
			rigidbody.AddForce(change, ForceMode.VelocityChange);
			
			//Jump using the direction of the player model
			if(canJump && Input.GetButton("Jump")) {
				// Launch speed sqrt(2gh) reaches jumpHeight; with g 9.81 and h 2 that is about
				// 6.26.
				rigidbody.velocity = current+transform.up*Mathf.Sqrt(2*jumpHeight*gravity);
				jumping = true;
			}
			
		}
		
		//Just in case we are switching from circular to normal, add a little gravity "down"
		//try to do it as little as possible tho
		if(!rigidbody.useGravity) {
			// Without world gravity, the body is pulled along its own down axis.
			rigidbody.AddForce(transform.up*-gravity*rigidbody.mass);
		}
		
		//Collisions won't set grounded, for some reason?
		grounded = false;
	}
	
	//Check for groundedness. Dirty but intuitive.
	void OnCollisionStay(Collision collisionInfo) {
		foreach(ContactPoint c in collisionInfo.contacts) {
			// Any contact whose normal points even slightly along up counts as ground.
			if(Vector3.Dot(c.normal, transform.up) > .1f) {
				grounded = true;
			}
		}
	}
	
	void FixedUpdate () {
		switch(gravitytype) {
		case GravityType.System:
			SystemGravity();
			break;
		case GravityType.Centric:
			AdjustToGravity();
			break;
		}
		UpdateVelocity();
	}
	
	private Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal) {
		return v - Vector3.Project(v,normal);
	}
}
