/*
 * Works as a kill zone for anything that enters it or stays inside it. When the player touches it,
 * the Death coroutine releases the camera from the character. It then clones the player into
 * separate mesh pieces with physics that fly apart, and parks the real player far above the level.
 * After three seconds it relocks the camera and calls PlayerStatus.Die. An object that is not the
 * player goes back to its start pose through ObjectReset, or is destroyed if it has none.
 */
using UnityEngine;
using System.Collections;

public class DeathPlane : MonoBehaviour {
	
	Mouse mouse;
		
		
	// Use this for initialization
	void Start () {
		mouse = GameObject.Find("Main Camera").GetComponent<Mouse>();
		if(!mouse) {
			Debug.Log("Cant find mouse script attached to camera.");
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player")) {
			StartCoroutine(Death(other.gameObject));
		} else {
			
			ObjectReset objReset = other.GetComponent<ObjectReset>();
			if(objReset) {
				objReset.ResetToOriginal();
			} else {
				Destroy (other.gameObject);
			}
			
		}
	}
	
	IEnumerator Death(GameObject player) {
		
		Vector3 vel = player.GetComponent<InputController>().velocity();
		// Zeroing y means the pieces take on only the player's horizontal motion, not the falling
		// speed.
		vel.y = 0;
		MagnetHand magnet = player.GetComponentInChildren<MagnetHand>();
		if(magnet) {
			magnet.DropHeldObject();
		}
		
		mouse.UnlockFromChar();
		
		GameObject ragdoll = (GameObject) Instantiate(player, player.transform.position, player.transform.rotation); // keep full rotation, and animation states also
		
		Vector3 explodePos = ragdoll.transform.position - new Vector3(0,1,0);
		// The real player is moved away rather than destroyed, because the coroutine still uses it
		// after the wait.
		player.transform.position = new Vector3(0,1000,0);
		ragdoll.tag = string.Empty; // remove player tag so it is not destroyed next time the function is called
		foreach(Transform thing in ragdoll.GetComponentsInChildren<Transform>()) {
			
			// Unparenting lets each piece move on its own once it has its own Rigidbody.
			thing.parent = null;		
			
			MeshFilter mesh = thing.GetComponent<MeshFilter>();
			if(mesh) {
				
				// remove scripts
				foreach(MonoBehaviour script in thing.GetComponents<MonoBehaviour>()) {
					Destroy(script);
				}
				
				// add physics and ragdoll collider
				thing.gameObject.AddComponent<SphereCollider>();
				thing.gameObject.AddComponent<Rigidbody>();
				thing.gameObject.layer = LayerMask.NameToLayer("Ragdoll");
				
				// add velocity from player
				thing.rigidbody.velocity = vel;
				thing.rigidbody.AddExplosionForce(500, explodePos, 10);
				
				Destroy (thing.gameObject, 5f); // remove object after a while
			} else {
				// Transforms with no MeshFilter have nothing to show, so they are removed at once.
				Destroy(thing.gameObject);
			}
		}	
		
		yield return new WaitForSeconds(3f);
		
		mouse.LockToChar();
		player.GetComponent<PlayerStatus>().Die();
		
	}
	
	/// <summary>
	/// Same handling as OnTriggerEnter, repeated for every physics step an object stays inside.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.CompareTag("Player")) {
			StartCoroutine(Death(other.gameObject));
		} else {
			
			ObjectReset objReset = other.GetComponent<ObjectReset>();
			if(objReset) {
				objReset.ResetToOriginal();
			} else {
				Destroy (other.gameObject);
			}
			
		}
	}
}
