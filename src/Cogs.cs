using UnityEngine;

/// <summary>
/// The title menu's cogs; they move level with the menu button the pointer is over.
/// </summary>
public class Cogs : MonoBehaviour {

	public void AlignTo (Transform button) {
		Vector3 position = transform.position;
		position.y = button.position.y;
		transform.position = position;
	}
}
