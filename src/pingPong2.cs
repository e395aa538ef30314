/*
 * Bobs the object up and down. PingPong gives values from 0 to hight, shifted down by hight/2, so
 * with hight 10 the y position sweeps from yCenter-5 to yCenter+5.
 */
using UnityEngine;

public class pingPong2 : MonoBehaviour {

	Transform attacher;
	public int hight=10;
	public float yCenter;
	// Use this for initialization
	void Start () {
		attacher=transform.Find("SmashBoxAttacher");
	}
	
	void Update () {
			transform.position = new Vector3 (transform.position.x,yCenter+( Mathf.PingPong (Time.time * 2, hight) - hight / 2f),transform.position.z);
	}
	
}
