/*
 * Pressure plate that moves a gate by yPos: gateUpPosition is the gate's goal, raised on enter and
 * lowered on exit, or the reverse if gateUp was set at Start. FixedUpdate slides the gate toward
 * that goal at speed units per second, and each shift also broadcasts ChangeColor.
 */
using UnityEngine;

[System.Serializable]
public class PlatformTrigger : MonoBehaviour
{
	private Vector3 gateUpPosition;
	public float yPos;
	public Transform gate;
	public float speed;
	public bool gateUp;
	private bool gateStartedUp;
	
	public PlatformTrigger() : base()
	{
		yPos = 5f;
		speed = 2f;
	}
	
	public virtual void Start()
	{
		gateUpPosition = gate.transform.position;
		if (gateUp)
		{
			gateStartedUp = true;
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.rigidbody || col.gameObject.tag == "trigger")
		{
			print("entered");
			if (!gateStartedUp)
			{
				// With yPos 5 and the gate at y = 0, a press sets the goal to y = 5 and a release
				// returns it to 0.
				gateUpPosition += new Vector3(0, yPos, 0);
				gateUp = true;
				BroadcastMessage("ChangeColor", true);
			}
			if (gateStartedUp)
			{
				gateUpPosition -= new Vector3(0, yPos, 0);
				gateUp = false;
				BroadcastMessage("ChangeColor", true);
			}
		}
	}
	
	public virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.rigidbody || col.gameObject.tag == "trigger")
		{
			print("exited");
			if (!gateStartedUp)
			{
				gateUpPosition -= new Vector3(0, yPos, 0);
				gateUp = false;
				BroadcastMessage("ChangeColor", false);
			}
			if (gateStartedUp)
			{
				gateUpPosition += new Vector3(0, yPos, 0);
				gateUp = true;
				BroadcastMessage("ChangeColor", false);
			}
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (gateUp)
		{
			gate.transform.position = Vector3.MoveTowards(gate.transform.position, gateUpPosition, Time.deltaTime * speed);
		}
		// Both branches move toward the same goal, and MoveTowards stops exactly on it rather than
		// overshooting.
		if (!gateUp && !(gate.transform.position == gateUpPosition))
		{
			gate.transform.position = Vector3.MoveTowards(gate.transform.position, gateUpPosition, Time.deltaTime * speed);
		}
	}
	
	/// <summary>
	/// Doubles the travel for later shifts and OtherButtonUp halves it again: 5 becomes 10, then 5;
	/// a shift already applied stays as it was.
	/// </summary>
	public virtual void OtherButtonDown()
	{
		yPos = yPos * 2;
	}
	
	public virtual void OtherButtonUp()
	{
		yPos = yPos / 2;
	}
}
