/*
 * Detects something resting on the cap by casting five short upward rays from just below its
 * centre and corners, then presses or releases the parent Button. Contact or PlayerOnButton starts
 * the checks.
 */
using UnityEngine;

public class ButtonCap : MonoBehaviour {

	private Button button;

	private bool down = false;
	
	private bool collisionStart = false;
	
	private float xoffset = 0.5f;
	private float yoffset = 0.1f;
	private float zoffset = 0.5f;
	private float startHeight;
	private float distance = 0.25f;

	private void Awake () {
		button =  transform.parent.GetComponent<Button>();
		// The cap's starting height is the base for the ray length.
		startHeight = transform.position.y;
	}
	
	private void OnCollisionStay (Collision collisionInfo) {
		collisionStart = true;
	}
	
	public void PlayerOnButton () {
		collisionStart = true;
	}

	private void FixedUpdate() {
		if (collisionStart) {
			// The rays start yoffset below the cap and reach exactly startHeight, however far the
			// cap has sunk.
			distance = (startHeight-transform.position.y+yoffset);
			
			// The button is released only when all five rays miss, and checks then stop until the
			// next contact. Any hit presses it once.
			if(!Physics.Raycast(transform.position-new Vector3(0, yoffset,0), transform.up, distance) 
			&& !Physics.Raycast(transform.position-new Vector3(xoffset, yoffset,zoffset), transform.up, distance)
			&& !Physics.Raycast(transform.position-new Vector3(-xoffset, yoffset,zoffset), transform.up, distance)
			&& !Physics.Raycast(transform.position-new Vector3(xoffset, yoffset,-zoffset), transform.up, distance)
			&& !Physics.Raycast(transform.position-new Vector3(-xoffset, yoffset,-zoffset), transform.up, distance)){
				button.Up();
				down = false;
				collisionStart = false;
				renderer.material.color = Color.red;
			} else if (!down) {
				button.Down();
				down = true;
				renderer.material.color = Color.green;
			}
		}
	}
}
