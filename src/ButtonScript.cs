/*
 * Main pressure plate that steps a table and a gun between preset points. position counts pressed
 * plates: this trigger adds one on enter and removes one on exit, and Button2Script does the same
 * through OtherButtonDown and OtherButtonUp. Each frame both transforms move toward
 * positions[position] and gunPositions[position] at speed units per second.
 */
using UnityEngine;

[System.Serializable]
public class ButtonScript : MonoBehaviour
{
	public Transform table;
	public Transform gun;
	public Transform[] positions;
	public Transform[] gunPositions;
	private Transform currentTarget;
	private Transform currentGunTarget;
	private int position;
	public int speed;
	private bool buttonPressed;
	
	public ButtonScript() : base()
	{
		speed = 1;
	}
	
	public virtual void Update()
	{
		// position indexes both arrays before the checks below, so each array needs at least
		// position + 1 entries.
		currentTarget = positions[position];
		currentGunTarget = gunPositions[position];
		if (position == 0)
		{
			table.transform.position = Vector3.MoveTowards(table.transform.position, currentTarget.position, Time.deltaTime * speed);
			gun.transform.position = Vector3.MoveTowards(gun.transform.position, currentGunTarget.position, Time.deltaTime * speed);
		}
		if (position == 1)
		{
			table.transform.position = Vector3.MoveTowards(table.transform.position, currentTarget.position, Time.deltaTime * speed);
			gun.transform.position = Vector3.MoveTowards(gun.transform.position, currentGunTarget.position, Time.deltaTime * speed);
		}
		if (position == 2)
		{
			table.transform.position = Vector3.MoveTowards(table.transform.position, currentTarget.position, Time.deltaTime * speed);
			gun.transform.position = Vector3.MoveTowards(gun.transform.position, currentGunTarget.position, Time.deltaTime * speed);
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.rigidbody || col.gameObject.tag == "trigger" || col.gameObject.tag == "Player")
		{
			if (!buttonPressed)
			{
				// Renaming the entering object to stone marks it as the presser; exit releases
				// only for an object with that name and renames it back to Cube.
				col.transform.gameObject.name = "stone";
				print("button pressed - should be stopping");
				buttonPressed = true;
				position = position + 1;
				print(position);
				BroadcastMessage("ChangeColor", true);
			}
		}
	}
	
	public virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.rigidbody || col.gameObject.tag == "trigger")
		{
			if (buttonPressed && col.gameObject.name == "stone")
			{
				col.transform.gameObject.name = "Cube";
				print("button pressed - should be stopping");
				buttonPressed = false;
				position = position - 1;
				BroadcastMessage("ChangeColor", false);
			}
		}
	}
	
	public virtual void OtherButtonDown()
	{
		position = position + 1;
		print("other button got hit");
		print(position);
	}
	
	public virtual void OtherButtonUp()
	{
		position = position - 1;
		print("other button up");
		print(position);
	}
}
