using UnityEngine;

/// <summary>
/// Camera follow script on "Main Camera". While locked to the character and the cursor is locked,
/// "Mouse X" and "Mouse Y" orbit it around the object tagged Player, looking at it from a set
/// distance. Unlocked, the camera stays where it is.
/// </summary>
public class Mouse : MonoBehaviour {

	// Degrees a second at full axis; the options sliders set them.
	public static float xSpeed = 250.0f;
	public static float ySpeed = 120.0f;
	public static bool xAxisInverted = false;
	public static bool yAxisInverted = false;
	
	public float distance = 5.0f;
	public float yMinLimit = -20.0f;
	public float yMaxLimit = 80.0f;
	
	private Transform target;
	private bool lockedToChar = true;
	private float x = 0.0f;
	private float y = 0.0f;
	
	void Start () {
		x = transform.eulerAngles.y;
		GameObject player = GameObject.FindWithTag("Player");
		if(player) {
			target = player.transform;
		}
	}
	
	void LateUpdate () {
		if(lockedToChar && target) {
			if(Screen.lockCursor) {
				x += Input.GetAxis("Mouse X") * xSpeed * Time.deltaTime * (xAxisInverted ? -1 : 1);
				y -= Input.GetAxis("Mouse Y") * ySpeed * Time.deltaTime * (yAxisInverted ? -1 : 1);
				y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
			}
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			transform.rotation = rotation;
			transform.position = target.position + rotation * new Vector3(0, 0, -distance);
		}
	}
	
	public void UnlockFromChar () {
		lockedToChar = false;
	}
	
	public void LockToChar () {
		lockedToChar = true;
	}
	
	// Turns the orbit to face the way the rotation faces, as after a respawn.
	public void ResetPos (Quaternion rotation) {
		x = rotation.eulerAngles.y;
	}
}
