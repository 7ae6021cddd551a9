/*
 * Makes this object's collider ignore contact with each collider in roots.
 */
using UnityEngine;

[System.Serializable]
public class TreeIgnoreCollision : MonoBehaviour
{
	public Collider[] roots;
	
	public virtual void Start()
	{
		foreach (Collider root in roots)
		{
			Physics.IgnoreCollision(collider, root);
		}
	}
}
