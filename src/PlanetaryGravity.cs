/*
 * On every physics step, each rigidbody whose collider lies in the layer mask within
 * RangeOfGravity is pulled toward this object, or pushed away under AntiGravity. The force is
 * scaled by G and both masses.
 */
using UnityEngine;

[AddComponentMenu ("PrileTec/Physics Forces/Planetary Gravity")]
public class PlanetaryGravity : MonoBehaviour {

	public LayerMask layerMask;
	public float RangeOfGravity = 10.0f;
	public float Mass = 1.0f;
	public float G = 1.0f;
	public GravityType gravityType;

	public enum GravityType
	{
		Gravity,
		AntiGravity
	}

	Transform myTransform;

	void Start ()
	{
		myTransform = transform;
		// Mass is copied to the rigidbody only here, so later changes, such as from the GUI
		// slider, alter the applied force but not this body's own mass.
		if(rigidbody)
			rigidbody.mass = Mass;
	}

	void FixedUpdate ()
	{
		Collider[] neighbours =  Physics.OverlapSphere(myTransform.position,RangeOfGravity,layerMask);

	
		// A rigidbody with several colliders inside the sphere receives one force per collider.
		foreach(Collider col in neighbours)
		{
			// Its own body, when its collider lies in the mask, is not pulled toward itself.
			if(col.rigidbody && col.rigidbody != rigidbody)
			{
				Rigidbody otherRigidBody = col.rigidbody;
				Transform otherTransform = col.transform;
				float magSquared = (myTransform.position - otherTransform.position).sqrMagnitude;
				Vector3 direction = (myTransform.position - otherTransform.position);
				// Dividing the unscaled direction by the squared distance gives a magnitude of
				// G·m1·m2/r; for example G 1, masses 1 and 10 and a distance of 2 give (10·2)/4 =
				// 5.
				Vector3 force =  G * otherRigidBody.mass * Mass * direction / magSquared;
				if(gravityType == GravityType.AntiGravity)
					force = -force;
				otherRigidBody.AddForce(force);
			}
		}
	
	}



}
