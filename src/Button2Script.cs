/*
 * Secondary pressure plate: when a body or trigger-tagged object enters, broadcasts
 * ChangeColor(true) and calls OtherButtonDown on the main button's ButtonScript, and leaving
 * undoes both with false and OtherButtonUp. buttonPressed keeps repeated enters or exits from
 * counting twice.
 */
using UnityEngine;

[System.Serializable]
public class Button2Script : MonoBehaviour
{
	private bool buttonPressed;
	public GameObject mainButton;
	public dynamic mainButtonScript;
	
	public virtual void Start()
	{
		mainButtonScript = mainButton.GetComponent("ButtonScript");
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.rigidbody || col.gameObject.tag == "trigger")
		{
			if (!buttonPressed)
			{
				print("button got hit");
				buttonPressed = true;
				BroadcastMessage("ChangeColor", true);
				mainButtonScript.OtherButtonDown();
			}
		}
	}
	
	public virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.rigidbody || col.gameObject.tag == "trigger")
		{
			if (buttonPressed)
			{
				buttonPressed = false;
				BroadcastMessage("ChangeColor", false);
				mainButtonScript.OtherButtonUp();
			}
		}
	}
}
