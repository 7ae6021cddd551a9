/*
 * Drops a gun: the gun starts hidden, and a body or Player entering shows it, turns on the gun
 * camera and broadcasts ChangeColor. Two seconds later gunAttached gets a Rigidbody; five seconds
 * after that the arm is destroyed and a second ActivateCamera call hides the camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gundrop : MonoBehaviour
{
	public GameObject gun;
	public GameObject gunAttached;
	public GameObject cameraGun;
	public bool cameraOn;
	public GameObject arm;
	
	public virtual void Start()
	{
		gun.active = false;
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		// cameraOn stays set after the first run, so the drop runs only once.
		if ((col.gameObject.rigidbody || col.gameObject.tag == "Player") && !cameraOn)
		{
			gun.active = true;
			ActivateCamera();
			BroadcastMessage("ChangeColor", true);
			yield return new WaitForSeconds(2f);
			gunAttached.AddComponent(typeof(Rigidbody));
			yield return new WaitForSeconds(5f);
			Destroy(arm);
			ActivateCamera();
		}
	}
	
	public virtual void ActivateCamera()
	{
		if (!cameraOn)
		{
			cameraGun.active = true;
			cameraOn = true;
		}
		else if (cameraOn)
		{
			cameraGun.active = false;
		}
	}
}
