/*
 * Destroys the gun object when anything tagged organic enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class ShrinkRayInstantiate : MonoBehaviour
{
	public GameObject gun;
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "organic")
		{
			print("should destroy");
			Destroy(gun);
		}
	}
}
