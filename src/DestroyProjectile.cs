/*
 * On any collision it schedules a freeze of its rigidbody, disables its collider, and destroys
 * itself five seconds later.
 */
using UnityEngine;

public class DestroyProjectile : MonoBehaviour {

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnCollisionEnter ()
	{
		Invoke ("DeactivatePhysics",0);
	}

	void DeactivatePhysics ()
	{
		rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
		rigidbody.isKinematic = true;
		collider.enabled = false;

		Destroy(gameObject,5);
	}
}
