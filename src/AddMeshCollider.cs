/*
 * Three seconds after a Player-tagged collider enters this trigger, adds a MeshCollider to the
 * vine if it has none.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AddMeshCollider : MonoBehaviour
{
	public GameObject vine;
	
	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			yield return new WaitForSeconds(3f);
			if (!vine.GetComponent(typeof(MeshCollider)))
			{
				vine.AddComponent(typeof(MeshCollider));
			}
		}
	}
}
