using UnityEngine;

public class PlayerCamera : MonoBehaviour {

	public Transform target;

	public float distance = 15f;

	// camera height
	public float height = 5f;
	// Height damping
	public float heightDamping = 3f;
	// Rotation damping
	public float rotationDamping = 3f;
	public float smooth1 = 6f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(target)
			SmoothLookAt();
	}

	void SmoothLookAt(){
		// Up is fixed to world up so the camera does not roll.
		var wantedRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
		// Each frame closes about smooth1 × deltaTime of the remaining turn, e.g. 6 × 0.016 ≈ 10%.
		transform.rotation =  Quaternion.Lerp(transform.rotation, wantedRotation, smooth1 * Time.deltaTime);
		
	}
}
