/*
 * When a Player enters, broadcasts AddRigidbody to this object and its children.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCollisions : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			BroadcastMessage("AddRigidbody");
		}
	}
}
