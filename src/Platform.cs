/*
 * Moves a kinematic platform along each enabled world axis by a curve offset from its start
 * position, and spins it about its local axes, while on. Each axis runs its own curve and clock.
 * Start captures the origin and builds a default rest-travel-rest curve for any axis without a
 * custom one. Every curve ping-pongs, so the platform shuttles back and forth.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]	
public class Platform : Output  {
	
	
	public bool useXaxisMovement = false;
	
	/// <summary>
	/// One axis's settings: either customCurve as given, or a curve built from the three timing and
	/// distance values.
	/// </summary>
	[System.Serializable]
	public class Movement {
		
		
		public bool useCustomCurve = false;
		
		public float stationaryTime = 1;
		public float travelTime = 5;
		public float travelDistance = 5;
		public AnimationCurve customCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(10, 10));
	}
	
	public Movement xaxisMovement = new Movement();
	
	
	
	public bool useYaxisMovement = false;
	public Movement yaxisMovement = new Movement();
	
	public bool useZaxisMovement = false;
	public Movement zaxisMovement = new Movement();

	
	/// <summary>
	/// World start coordinates, captured in Start, that curve values are added to.
	/// </summary>
	float xOriginal;
	float yOriginal;
	float zOriginal;
	
	/// <summary>
	/// Per-axis clocks that advance only while on, so a paused platform resumes where it stopped.
	/// </summary>
	float xTime = 0;
	float yTime = 0;
	float zTime = 0;
	
	
	public bool useRotation = false;
	
	[System.Serializable]
	public class Rotation {
		public float xaxisRotationSpeed = 0;
		public float yaxisRotationSpeed = 0;
		public float zaxisRotationSpeed = 0;
	}
	public Rotation rotation = new Rotation();
	
	
	void Awake ()  {	
		Setup();

		// Tagged so other scripts can tell this object should not be grabbed.
		tag = "Ungrabbable";
		
		Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
		rigidbody.useGravity = false;
		// Kinematic, so the script alone positions it and gravity or collisions do not push it.
		rigidbody.isKinematic = true;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	}
	
	void Start() {
		// Captured in Start, after Awake, as the base for every curve offset.
		xOriginal = transform.position.x;
		yOriginal = transform.position.y;
		zOriginal = transform.position.z;
		
		xaxisMovement = setupCurveMovment(xaxisMovement);
		yaxisMovement = setupCurveMovment(yaxisMovement);
		zaxisMovement = setupCurveMovment(zaxisMovement);
		
	}
	
	void FixedUpdate() {	
		if(on) {
			if(useXaxisMovement || useYaxisMovement || useZaxisMovement) {
				
				// Axes not in use keep their current value.
				float xPos = transform.position.x;
				float yPos = transform.position.y;
				float zPos = transform.position.z;
				if(useXaxisMovement) {
					xTime += Time.fixedDeltaTime;
					xPos = xOriginal + xaxisMovement.customCurve.Evaluate(xTime);
				}
				if(useYaxisMovement) {
					yTime += Time.fixedDeltaTime;
					yPos = yOriginal + yaxisMovement.customCurve.Evaluate(yTime);
				}
				if(useZaxisMovement) {
					zTime += Time.fixedDeltaTime;
					zPos = zOriginal + zaxisMovement.customCurve.Evaluate(zTime);
				}
				
				transform.position = new Vector3(xPos, yPos, zPos);
			}
			
			if(useRotation) {	
				
				// Speeds are in degrees per second, converted to radians per step; zero speeds
				// skip the call.
				if(rotation.xaxisRotationSpeed != 0) {
					transform.RotateAroundLocal(Vector3.right, rotation.xaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
				}
				if(rotation.yaxisRotationSpeed != 0) {
					transform.RotateAroundLocal(Vector3.up, rotation.yaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
				}
				if(rotation.zaxisRotationSpeed != 0) {
					transform.RotateAroundLocal(Vector3.forward, rotation.zaxisRotationSpeed * Time.fixedDeltaTime * Mathf.Deg2Rad);
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the default curve unless useCustomCurve is set. Defaults give keys at 0, 0.5, 5.5 and
	/// 6: rest, travel 5 units in 5 seconds, rest. Ping-pong makes one round trip 12 seconds.
	/// </summary>
	private Movement setupCurveMovment(Movement move) {
		if(!move.useCustomCurve) {
			move.customCurve = new AnimationCurve();
			
			float t = 0.0f;
			move.customCurve.AddKey( new Keyframe( t, 0.0f, 0.0f, 0.0f ) );
			t += move.stationaryTime/2.0f;
			move.customCurve.AddKey( new Keyframe( t, 0.0f, 0.0f, 0.0f ) );
			t += move.travelTime;
			move.customCurve.AddKey( new Keyframe( t, move.travelDistance, 0.0f, 0.0f ) );
			t += move.stationaryTime/2.0f;
			move.customCurve.AddKey( new Keyframe( t, move.travelDistance, 0.0f, 0.0f ) );
		}
		// Custom curves ping-pong as well, so any curve loops back and forth.
		move.customCurve.postWrapMode = WrapMode.PingPong;
		return move;
	}
}
