/*
 * While the cursor is locked, casts a ray up to 200 units downward and, on an organic hit, runs a
 * string state machine: start, allocateObject, grow, wait, shrink, wait2, start. Grow or Shrink is
 * called on that object's GrowShrinkReciever each frame of those stages, particle shows while
 * growing or shrinking, and wait2 turns the table another 90 degrees about y.
 */
using UnityEngine;

[System.Serializable]
public class TableScirpt : MonoBehaviour
{
	private int counter;
	private dynamic growShrinkScript;
	private RaycastHit hit;
	private Vector3 directionToShoot;
	private dynamic objectHitting;
	private dynamic objectGrowShrinkScript;
	private float countTimer;
	private string growShrinkOrWait;
	public GameObject table;
	public GameObject particle;
	private dynamic targetRotation;
	private int rotationAmount;
	
	public TableScirpt() : base()
	{
		growShrinkOrWait = "start";
	}
	
	public virtual void Start()
	{
		// The direction is fixed at Start from the object's orientation then; later turns of this
		// object do not change it.
		directionToShoot = gameObject.transform.TransformDirection(0, -1, 0);
	}
	
	public virtual void Update()
	{
		if (Screen.lockCursor && Physics.Raycast(transform.position, directionToShoot, out hit, 200f))
		{
			Debug.DrawLine(transform.position, hit.point, Color.red);
			if (hit.transform.gameObject.tag == "organic")
			{
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(objectHitting) && growShrinkOrWait == "start")
				{
					print("allocating");
					countTimer = Time.time;
					growShrinkOrWait = "allocateObject";
					particle.active = true;
				}
				// Stages are timed from countTimer: grow ends after 4 s, wait after 14, shrink
				// after 18, wait2 after 24; with countTimer 10, shrinking starts once Time.time
				// passes 24. They advance only on frames when the ray hits an organic object.
				if (!(Time.time - 4 <= countTimer) && growShrinkOrWait == "grow")
				{
					print("waiting");
					growShrinkOrWait = "wait";
					particle.active = false;
				}
				if (!(Time.time - 14 <= countTimer) && growShrinkOrWait == "wait")
				{
					print("shrinking");
					growShrinkOrWait = "shrink";
					particle.active = true;
				}
				if (!(Time.time - 18 <= countTimer) && growShrinkOrWait == "shrink" && Boo.Lang.Runtime.RuntimeServices.ToBool(objectHitting))
				{
					print("getting rid of object");
					particle.active = false;
					growShrinkOrWait = "wait2";
					objectHitting = null;
					rotationAmount = rotationAmount + 90;
					targetRotation = Quaternion.Euler(new Vector3(0, rotationAmount, 0));
				}
				if (!(Time.time - 24 <= countTimer) && growShrinkOrWait == "wait2")
				{
					print("restarting");
					growShrinkOrWait = "start";
				}
				// allocateObject is set above and consumed in the same frame, so Grow is first
				// called on the frame the cycle starts.
				if (growShrinkOrWait == "allocateObject")
				{
					print("allocatingObj");
					objectHitting = hit.transform;
					objectGrowShrinkScript = objectHitting.GetComponent("GrowShrinkReciever");
					growShrinkOrWait = "grow";
				}
				if (growShrinkOrWait == "grow")
				{
					objectGrowShrinkScript.Grow();
				}
				if (growShrinkOrWait == "shrink")
				{
					objectGrowShrinkScript.Shrink();
				}
			}
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (growShrinkOrWait == "wait2")
		{
			print("rotating");
			table.transform.rotation = Quaternion.Slerp(table.transform.rotation, (Quaternion)targetRotation, Time.deltaTime);
		}
	}
}
