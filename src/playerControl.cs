/*
 * Test controller that pushes a rigidbody sideways, either from device tilt or from the arrow keys
 * and on-screen buttons, and shows the raw accelerometer x. OnGUI switches between tilt mode and
 * button mode. In tilt mode, FixedUpdate applies a tilt force every physics step.
 */
using UnityEngine;

public class playerControl : MonoBehaviour {

	private float turning;
	private bool isTiltMode = true;
	private float force = 60;
	private float speed = 5;
	private float clampBorderOffset = 1;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		//Direction of tilting
		turning = Input.acceleration.x; 

		//two type of button mode
		if (isTiltMode) {
			// The tilt force is acceleration.x times 120, so a tilt of 0.5 gives 60, the same as
			// one arrow-key push.
			rigidbody.AddForce(turning * force*2, 0, 0);
		} 

		if (Input.GetKey(KeyCode.RightArrow)) {
			MoveRope("Right");
		}
		if (Input.GetKey(KeyCode.LeftArrow)) {
			MoveRope("Left");
		}
		
		//detaches the object from its hinge (only for test)
		if (Input.GetKey(KeyCode.DownArrow)) {
			Destroy(this.gameObject.hingeJoint);
		}
	}

	private void MoveRope(string direction)
	{
		if (direction == "Left") {
			rigidbody.AddForce(new Vector3(-force, 0, 0));
		}
		if (direction == "Right") {
			rigidbody.AddForce(new Vector3(force, 0, 0));
		}
	}
	
	void OnTriggerEnter(Collider col){
		
		if (col.tag == "Finish") {
		
		}
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, 100, 100), "AccX: "+Input.acceleration.x.ToString());
		
		//Button Mode
		if (isTiltMode) {
			if (GUI.Button(new Rect(0, 0, 100, 50), "ButtonsMode")) {
				isTiltMode = false;
			}
		} else {
			
			if (GUI.Button(new Rect(100, 0, 100, 50), "TiltMode")) {
				isTiltMode = true;
			}
			//moving buttons
			if(GUI.RepeatButton(new Rect(Screen.width - 100, Screen.height - 100, 100, 50), "Right")) {
				MoveRope("Right");
			}
			if(GUI.RepeatButton(new Rect(0, Screen.height - 100, 100, 50), "Left")) {
				MoveRope("Left");
			}
		}
	}
	
	void ClampObjectIntoView(Rigidbody rig)
	{
		Vector3 pos = rig.position;
		// Finds the world x of the left and right screen edges at the body's depth. If the body
		// strays past either edge less clampBorderOffset, it is pulled back to that margin.
		float min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, rig.position.z - Camera.main.transform.position.z)).x;
		float max = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, rig.position.z - Camera.main.transform.position.z)).x;
		
		if(pos.x < min + clampBorderOffset) {
			rig.velocity = new Vector3(0, rig.velocity.y, rig.velocity.z);
			rig.position = new Vector3(min + clampBorderOffset, rig.position.y, rig.position.z);
		} else if (pos.x > max - clampBorderOffset) {
			rig.velocity = new Vector3(0, rig.velocity.y, rig.velocity.z);
			rig.position = new Vector3(max - clampBorderOffset, rig.position.y, rig.position.z);
		}		
	}
}
