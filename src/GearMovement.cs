/*
 * Slides an object back and forth along one of its own axes, driven by a gear. Awake builds a
 * curve that rests, travels, rests and then ping-pongs. Each physics step advances the curve's
 * clock in proportion to the gear's current speed, so the motion stops when the gear stops.
 */
using UnityEngine;

public class GearMovement : Output {
	private Vector3 originalPos;
	private float time = 0;
	public enum Axis {X_Axis,Y_Axis,Z_Axis};
	public float stationaryTime = 1;
	public float travelTime = 5;
	
	public float travelDistance = 5;
	public Axis axis = Axis.Y_Axis;
	public Gear gear;
	
	private AnimationCurve customCurve;
	
	// Use this for initialization
	void Awake () {
		Setup();
		customCurve = new AnimationCurve();
		
		// With the defaults, keys sit at t = 0, 0.5, 5.5 and 6, holding 0, then rising to 5 and
		// holding there.
		float t = 0.0f;
		customCurve.AddKey( new Keyframe( t, 0.0f, 0.0f, 0.0f ) );
		t += stationaryTime/2.0f;
		customCurve.AddKey( new Keyframe( t, 0.0f, 0.0f, 0.0f ) );
		t += travelTime;
		customCurve.AddKey( new Keyframe( t, travelDistance, 0.0f, 0.0f ) );
		t += stationaryTime/2.0f;
		customCurve.AddKey( new Keyframe( t, travelDistance, 0.0f, 0.0f ) );
		
		customCurve.postWrapMode = WrapMode.PingPong;
	}
	
	void Start() {
		// Captured in Start, after every Awake, as the base that curve offsets are added to.
		originalPos = transform.localPosition;
	}
	
	void FixedUpdate () {
		if(on && gear.on) {
			
			// The clock runs at gear speed / 100, so a 180 degree/s gear advances the curve 1.8
			// seconds per second.
			time += (gear.currentSpeed/100) * Time.fixedDeltaTime;
			
			Vector3 direction = transform.up;
			switch(axis) {
			case Axis.X_Axis:
				direction = transform.right;
				break;
			case Axis.Y_Axis:
				direction = transform.up;
				break;
			case Axis.Z_Axis:
				direction = transform.forward;
				break;
			}
			
			// Offset is along the object's own axis, turned into its parent's space, so rotating the
			// object changes the travel direction.
			Vector3 newPos = originalPos + customCurve.Evaluate( time ) * (transform.parent ? transform.parent.InverseTransformDirection(direction) : direction);
			transform.localPosition = newPos;
			
		}
	}
}
