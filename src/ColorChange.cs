/*
 * Receives ChangeColor broadcasts: true tints this renderer's material green, false tints it red.
 */
using UnityEngine;

[System.Serializable]
public class ColorChange : MonoBehaviour
{
	public virtual void ChangeColor(bool activated)
	{
		print(activated);
		if (activated)
		{
			print("activated color");
			renderer.material.color = Color.green;
		}
		else
		{
			print("deactivated color");
			renderer.material.color = Color.red;
		}
	}
}
