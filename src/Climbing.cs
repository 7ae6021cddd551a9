/*
 * Lets the player climb objects tagged climb. Entering one turns off InputController and
 * PlatformCharacterMotor, adds a gravity-free Rigidbody, sets help text and shows VineCamera;
 * Update then moves the player directly while canClimb holds. counter tracks overlapping vines so
 * that moving between them keeps the climb, and Reset restores normal control.
 */
using UnityEngine;

[System.Serializable]
public class Climbing : MonoBehaviour
{
	private bool canClimb;
	public dynamic scriptSwitch;
	public bool reset;
	public bool inTrigger;
	public int counter;
	private GameObject GUI;
	dynamic vineCamera;
	
	public virtual void Start()
	{
		vineCamera = GameObject.Find("VineCamera");
		// GameObject.Find returns only active objects, so VineCamera must start active; it is
		// hidden here until a climb begins.
		vineCamera.active = false;
	}
	
	public virtual void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "climb")
		{
			reset = false;
			inTrigger = true;
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		// Every vine entered is counted, and exit takes it off again.
		if (col.gameObject.tag == "climb")
		{
			counter = counter + 1;
		}
		// With canClimb already set a climb is running, so entering a second vine adds no second
		// Rigidbody.
		if (col.gameObject.tag == "climb" && !reset && !canClimb)
		{
			scriptSwitch = gameObject.GetComponent("InputController");
			scriptSwitch.enabled = false;
			scriptSwitch = gameObject.GetComponent("PlatformCharacterMotor");
			scriptSwitch.enabled = false;
			gameObject.AddComponent(typeof(Rigidbody));
			rigidbody.useGravity = false;
			canClimb = true;
			TextHandler.text = "WASD to move\nspace to disembark the ride (needs work)";
			ActivateCamera();
		}
	}
	
	public virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "climb")
		{
			counter = counter - 1;
		}
		if (col.gameObject.tag == "climb" && counter <= 0)
		{
			inTrigger = false;
			reset = true;
			Reset();
		}
	}
	
	public virtual void Update()
	{
		print(counter);
		vineCamera.transform.LookAt(transform.position);
		// Both the axis and the named key must be active, so only W, S, A and D move the climber,
		// not the arrow keys.
		if (Input.GetAxis("Vertical") != 0 && Input.GetKey("w") && canClimb)
		{
			Vector3 newPosition = transform.position;
			// 2.5 units per second: at 60 frames per second each frame moves about 0.042.
			newPosition.y += 2.5f * Time.deltaTime;
			transform.position = newPosition;
		}
		if (Input.GetAxis("Vertical") != 0 && Input.GetKey("s") && canClimb)
		{
			Vector3 newPosition = transform.position;
			newPosition.y -= 2.5f * Time.deltaTime;
			transform.position = newPosition;
		}
		if (Input.GetAxis("Horizontal") != 0 && Input.GetKey("a") && canClimb)
		{
			Vector3 newPosition = transform.position;
			newPosition.x += 2.5f * Time.deltaTime;
			transform.position = newPosition;
		}
		if (Input.GetAxis("Horizontal") != 0 && Input.GetKey("d") && canClimb)
		{
			Vector3 newPosition = transform.position;
			newPosition.x -= 2.5f * Time.deltaTime;
			transform.position = newPosition;
		}
		if (Input.GetAxis("Jump") != 0 && Input.GetKey("space") && canClimb)
		{
			reset = true;
			inTrigger = false;
			Reset();
			Vector3 newPosition = transform.position;
			// After letting go, the player is pushed 3 units along world z.
			newPosition.z += 3;
			transform.position = newPosition;
		}
	}
	
	public virtual void Reset()
	{
		// Exit calls Reset only once the player is out of every vine; a jump lets go at once.
		if (!inTrigger && reset)
		{
			Destroy(rigidbody);
			canClimb = false;
			scriptSwitch = gameObject.GetComponent("InputController");
			scriptSwitch.enabled = true;
			scriptSwitch = gameObject.GetComponent("PlatformCharacterMotor");
			scriptSwitch.enabled = true;
			reset = false;
			vineCamera.active = false;
		}
	}
	
	public virtual void ActivateCamera()
	{
		vineCamera.active = true;
	}
}
