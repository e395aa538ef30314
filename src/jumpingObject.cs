/*
 * Launches the rigidbody up and sideways (left when ToLeft is set), then after delay seconds
 * zeroes its velocity, returns it to its start position and launches again, repeating for as long
 * as the object runs.
 */
using UnityEngine;
using System.Collections;

public class jumpingObject : MonoBehaviour {
	Vector3 startPos;
	public bool ToLeft;
	public int delay=4;
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		fishJump ();
	}
	
	IEnumerator restore(){
		yield return new WaitForSeconds (delay);
		rigidbody.velocity = Vector3.zero;
		transform.position = startPos;
		fishJump ();
	}
	void fishJump(){
			if(!ToLeft)
			rigidbody.AddForce (new Vector3 (1000, 2400, 0));
		else
			rigidbody.AddForce (new Vector3 (-1000, 2400, 0));
			StartCoroutine (restore ());
	}
}
