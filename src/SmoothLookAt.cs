/*
 * Each LateUpdate turns toward target, snapping with LookAt or, with smooth set, slerping
 * Time.deltaTime × damping of the way (6 at 60 fps is 0.1 per frame). Once game time passes five
 * seconds it destroys its own object.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping;
	public bool smooth;
	
	public SmoothLookAt() : base()
	{
		damping = 6.0f;
	}
	
	public virtual void LateUpdate()
	{
		if (target)
		{
			if (smooth)
			{
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(target);
			}
		}
		if (!(Time.time <= 5.0f))
		{
			Destroy(gameObject);
		}
	}
	
	public virtual void Start()
	{
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}
}
