/*
 * Holds a fluid's density and drag multipliers for BuoyancyObject to read, and turns its own
 * collider into a trigger at start.
 */
using UnityEngine;

[AddComponentMenu ("PrileTec/Physics Forces/Buoyancy Fluid Properties")]
public class BuoyancyFluid : MonoBehaviour {
	public float DensityOfFluid= 1.0f;
	public float DragMultiplier = 2.0f;
	public 	float AngularDragMultiplier = 2.0f;
	void Start () 
	{
		collider.isTrigger = true;
	}
		
}
