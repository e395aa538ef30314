/*
 * Floats a rigidbody in fluid volumes. At start it computes the volume of its mesh. While it is
 * inside a trigger tagged "Fluid", it applies an upward force each physics step whenever it is
 * below the surface height recorded on entry. Entering a fluid scales its drag by the fluid's
 * multipliers, and leaving puts the drag back. It can also switch its physics off while
 * off-screen, keeping its velocity for when it reappears.
 */
using UnityEngine;

[AddComponentMenu ("PrileTec/Physics Forces/Buoyancy Object")]

public class BuoyancyObject : MonoBehaviour {
	
	
	/// <summary>
	/// Cached once in Start, so later changes to the rigidbody's mass do not affect Uplift.
	/// </summary>
	float mass;
	float OriginalDrag;
	Transform myTransform;
	[HideInInspector]
	public bool isFluid;
	BuoyancyFluid bFluid;
	Vector3 LevelOfWater ;
	[HideInInspector]
	public float _VolumeOfObject;
	float LocalScaleMultiplier;
	Vector3 prviousVelocity;

	public bool DeactiveUponInvisibiltiy = true;
	
	/// <summary>
	/// Defaults to 1 and is replaced by the fluid's density on each entry.
	/// </summary>
	float DensityOfFluid = 1.0f;
	

	
	void Start () 
	{
		// Runs before anything reads VolumeOfObject, and needs a MeshFilter with a shared mesh on
		// this object.
		Volume();
		mass		= rigidbody.mass;
		OriginalDrag = rigidbody.drag;
			
		rigidbody.velocity = Vector3.up;
		myTransform = transform;
		// With DeactiveUponInvisibiltiy, physics starts off, and the velocity saved here is
		// restored when the object first becomes visible.
		if(DeactiveUponInvisibiltiy == true)
		SetPhysics(false);
	}
	
	void FixedUpdate () 
	{
		// Force is applied only when the object is inside a fluid and its pivot is below the
		// recorded surface height.
		if(isFluid == true)
		if(myTransform.position.y < LevelOfWater.y)
		{
			Uplift();

		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Fluid")
		{
			// If a Fluid-tagged collider has no BuoyancyFluid, the density read throws before any
			// drag is changed, so the catch only has to clear isFluid.
			try{
			bFluid		= (BuoyancyFluid)col.GetComponent(typeof(BuoyancyFluid));
			DensityOfFluid =bFluid.DensityOfFluid;
			isFluid		= true;
			// A drag of zero would stay zero after scaling, so it is raised first; for example 0
			// becomes 0.1, then 0.2 with a multiplier of 2.
			if(rigidbody.drag == 0)
				rigidbody.drag = 0.1f;
			rigidbody.drag         *= bFluid.DragMultiplier;
			rigidbody.angularDrag  *= bFluid.AngularDragMultiplier;
			// The surface height is taken once, at entry, from the point on the fluid's bounds
			// nearest the object.
			LevelOfWater = col.ClosestPointOnBounds(myTransform.position) ; 

			}catch{
			isFluid = false;
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.tag != "Fluid") 
		{
			return;
		}
		
		isFluid				= false;
		rigidbody.drag = OriginalDrag;
		// Angular drag goes to a fixed 0.05, not to a value saved on entry.
		rigidbody.angularDrag=0.05f;

	}
	
	void Uplift()
	{
		Vector3 force;
		
		// With gravity (0,-9.81,0), mass 1, density 1 and volume 1, the force is
		// -2·(0,-9.81,0)·1/2 = (0,9.81,0), exactly cancelling the body's weight.
		force = -2.0f * Physics.gravity * mass * DensityOfFluid * VolumeOfObject / (mass + DensityOfFluid * VolumeOfObject);
		
		rigidbody.AddForceAtPosition(force,myTransform.position);

	}
	public float VolumeOfObject 
	{
		get
		{
			return _VolumeOfObject;
		}
	}
	void Volume ()
	{
		MeshFilter meshF;
		Mesh mesh;
		
		meshF = GetComponent<MeshFilter> ();
		
		mesh = meshF.sharedMesh;
		
		_VolumeOfObject = VolumeOfMesh (mesh);
	}
	
	/// <summary>
	/// Signed volume of the tetrahedron formed by the triangle and the origin, scaled by the
	/// product of the local scales; its sign follows the triangle's winding.
	/// </summary>
	public float SignedVolumeOfTriangle (Vector3 p1, Vector3 p2, Vector3 p3) 
	{
		float v321 = p3.x * p2.y * p1.z * LocalScaleMultiplier;
		float v231 = p2.x * p3.y * p1.z * LocalScaleMultiplier;
		float v312 = p3.x * p1.y * p2.z * LocalScaleMultiplier;
		float v132 = p1.x * p3.y * p2.z * LocalScaleMultiplier;
		float v213 = p2.x * p1.y * p3.z * LocalScaleMultiplier;
		float v123 = p1.x * p2.y * p3.z * LocalScaleMultiplier;
		return (1.0f/6.0f)*(-v321 + v231 + v312 - v132 - v213 + v123);
	}
	
	public float VolumeOfMesh (Mesh mesh) 
	{
		float volume = 0;
		// Must be set before the loop because SignedVolumeOfTriangle reads it; a scale of (2,2,2)
		// makes the volume 8 times larger.
		LocalScaleMultiplier = transform.localScale.x * transform.localScale.y * transform.localScale.z;
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		for (int i = 0; i < mesh.triangles.Length; i += 3) 
		{
			Vector3 p1 = vertices[triangles[i + 0]];
			Vector3 p2 = vertices[triangles[i + 1]];
			Vector3 p3 = vertices[triangles[i + 2]];
			volume += SignedVolumeOfTriangle(p1, p2, p3);
		}
		// Over a closed mesh the signed pieces sum to the enclosed volume; Abs removes the sign
		// that comes from the winding.
		return Mathf.Abs(volume);
	}
	
	void OnBecameVisible()
	{
		if(DeactiveUponInvisibiltiy == true)
		SetPhysics(true);
	}
	
	void OnBecameInvisible()
	{
		if(DeactiveUponInvisibiltiy == true)
		SetPhysics(false);
	}
	
	/// <summary>
	/// The collider and the non-kinematic state are switched together; the velocity saved when
	/// disabling is written back when enabling.
	/// </summary>
	void SetPhysics(bool setActive)
	{
		collider.enabled		= setActive;
		rigidbody.isKinematic	= !setActive;
		
		if (setActive == false) {
			prviousVelocity = rigidbody.velocity;
		} else {
			rigidbody.velocity = prviousVelocity;
		}
	}
}
