/*
 * Every frame turns this object to face target.
 */
using UnityEngine;

[System.Serializable]
public class LookAt : MonoBehaviour
{
	public Transform target;
	
	public virtual void Update()
	{
		transform.LookAt(target);
	}
}
