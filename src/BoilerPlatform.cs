/*
 * Moves the object along up to three axes by sampling a curve per axis. Each axis clock advances
 * at a rate scaled by the boiler's fill level, so an empty boiler freezes the platform and a full
 * one runs it at real time. Start records the starting position and builds the curves that
 * FixedUpdate then reads.
 */
using UnityEngine;

public class BoilerPlatform : MonoBehaviour {

	public Boiler boiler;
	
	public bool useXaxisMovement = false;	
	public bool useYaxisMovement = false; 
	public bool useZaxisMovement = false;
	
	private float xOriginal;
	private float yOriginal;
	private float zOriginal;
	
	private float xTime = 0;
	private float yTime = 0;
	private float zTime = 0;
	
	[System.Serializable]
	public class Movement {
		public bool useCustomCurve = false;
		public float stationaryTime = 1;
		public float travelTime = 5;
		public float travelDistance = 5;
		public AnimationCurve customCurve = new AnimationCurve( new Keyframe(0, 0), new Keyframe(10, 10));		
	}
	public Movement xaxisMovement = new Movement();
	public Movement yaxisMovement = new Movement();
	public Movement zaxisMovement = new Movement();
	
	private void Awake(){
		
	}
	
	// Use this for initialization
	void Start () {
		xOriginal = transform.position.x;
		yOriginal = transform.position.y;
		zOriginal = transform.position.z;
		
		xaxisMovement = setupCurveMovment(xaxisMovement);
		yaxisMovement = setupCurveMovment(yaxisMovement);
		zaxisMovement = setupCurveMovment(zaxisMovement);
	}
	
	private void FixedUpdate() { 
		
		if (useXaxisMovement || useYaxisMovement || useZaxisMovement) {
						
			float xposition = transform.position.x;
			float yposition = transform.position.y;
			float zposition = transform.position.z;
			
			if (useXaxisMovement) {
				// The clock advances by fill fraction times step: at 50 percent with a 0.02 s
				// step, that is 0.01 s of curve time.
				xTime += (boiler.fullpercentage/100)* Time.fixedDeltaTime;
				xposition = xOriginal + xaxisMovement.customCurve.Evaluate(xTime);
			}
			
			if (useYaxisMovement) {
				yTime += (boiler.fullpercentage/100)* Time.fixedDeltaTime;
				yposition = yOriginal + yaxisMovement.customCurve.Evaluate(yTime);
			}
			
			if (useZaxisMovement) {
				zTime += (boiler.fullpercentage/100)* Time.fixedDeltaTime;
				zposition = zOriginal + zaxisMovement.customCurve.Evaluate(zTime);
			}
			
			// Axes that are not enabled keep their current coordinate.
			transform.position = new Vector3(xposition,yposition,zposition);
		}
	}
	
	/// <summary>
	/// Unless a custom curve is chosen, builds four flat-tangent keys: rest at 0 for half the
	/// stationary time, travel to travelDistance over travelTime, then rest again. With the
	/// defaults, keys sit at times 0, 0.5, 5.5 and 6 with values 0, 0, 5 and 5.
	/// </summary>
	private Movement setupCurveMovment(Movement move) {
		
		if(!move.useCustomCurve) {
			move.customCurve = new AnimationCurve();	
		
			float time = 0;
			
			move.customCurve.AddKey(new Keyframe(time, 0f, 0, 0));
			
			time += (move.stationaryTime/2);
			move.customCurve.AddKey(new Keyframe(time, 0f, 0, 0));
			
			time += move.travelTime;
			move.customCurve.AddKey(new Keyframe(time, move.travelDistance, 0, 0));
			
			time += (move.stationaryTime/2);
			move.customCurve.AddKey(new Keyframe(time, move.travelDistance, 0, 0));
		}
		
		// PingPong makes the curve run back and forth past its last key, so the platform keeps
		// returning and repeating.
		move.customCurve.postWrapMode =  WrapMode.PingPong;
		
		return move;
	}
}
