/*
 * Moves the door along its local up axis on a curve that holds, travels travelDistance over
 * travelTime, holds again and then ping-pongs. The curve only advances while the door is on, at a
 * rate scaled by the cooled receiver's fullpercentage.
 */
using UnityEngine;

public class DoorCold : Output {


    public float travelDistance = 3;
    public float travelTime = 0.5f;
    private Vector3 originalPos;
    private float time;
    public HotColdReciever cooledObject;
    public float stationaryTime;

    private AnimationCurve customCurve;

    void Awake() {
        Setup();
        customCurve = new AnimationCurve();

        float totalTime = 0;
        customCurve.AddKey(new Keyframe(totalTime, 0, 0, 0));
        totalTime += stationaryTime/2;
        customCurve.AddKey(new Keyframe(totalTime, 0, 0, 0));
        totalTime += travelTime;
        customCurve.AddKey(new Keyframe(totalTime, travelDistance, 0, 0));
        totalTime += stationaryTime/2;
        customCurve.AddKey(new Keyframe(totalTime, travelDistance, 0, 0));
        customCurve.postWrapMode = WrapMode.PingPong;

      
    }

	// Use this for initialization
	void Start () {
        originalPos = transform.localPosition;
	}
    void FixedUpdate() {
        if (on) {
            // Curve time runs at fullpercentage/100 of real time: at 50, one second advances it
            // half a second, and at 0 the door stops.
            time += (cooledObject.fullpercentage / 100 * Time.fixedDeltaTime);
            Vector3 position =originalPos + customCurve.Evaluate(time)* (transform.localRotation * Vector3.up);
            transform.localPosition = position ;
        }

    }
    
}
