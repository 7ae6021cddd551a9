/*
 * Spins the object around its local up axis at a speed set by the boiler's fill level.
 */
using UnityEngine;

public class BoilerSpinning : MonoBehaviour {
	
	public Boiler boiler;
	
	public float normalSpeed = 180;
	public float minSpeed = 30;
	private float _currentSpeed = 100;
	public float currentSpeed{get{return _currentSpeed;}protected set{_currentSpeed = value;}}
	
	void Awake(){
	}
	
	void FixedUpdate () {

		// At 50 percent with the defaults this is 30 + 150 * 0.5 = 105 degrees per second,
		// converted to radians for the call.
		currentSpeed = (minSpeed + (normalSpeed-minSpeed) * (boiler.fullpercentage) /100);
		transform.RotateAroundLocal(Vector3.up, (currentSpeed* Time.fixedDeltaTime * Mathf.Deg2Rad));
	}

}
