/*
 * When the player enters the trigger, each child piece becomes a heavy tumbling rigidbody after
 * its own random delay. After one second the collider and this script are removed.
 */
using UnityEngine;
using System.Collections;

public class BridgeFall : MonoBehaviour {

	public AudioClip body;

	private void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")) {
			Transform[] childrenTransform = GetComponentsInChildren<Transform>();
			
			foreach(Transform child in childrenTransform) {
				if(child != transform) {
					StartCoroutine(addBody(child));
				}
			}
			StartCoroutine(destroySelf());	
		}	
	}
	
	private IEnumerator addBody(Transform child){
		// Delays stay under the one-second teardown, so every piece drops before this script is
		// destroyed.
		yield return new WaitForSeconds(Random.Range(0.05f, 0.7f));
		
		child.gameObject.AddComponent<Rigidbody>();
		child.gameObject.AddComponent<RigidBodySound>();
		child.gameObject.audio.clip = body;
		child.rigidbody.mass = 1000;
		child.rigidbody.AddTorque(Random.onUnitSphere * Random.Range(0.5f, 3f));
	}
	
	private IEnumerator destroySelf() {
		yield return new WaitForSeconds(1f);

		Destroy(this.collider);
		Destroy(this);
	}
}
