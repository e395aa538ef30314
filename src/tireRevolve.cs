/*
 * Rotates this object by (_x, _y, _z) degrees every frame, so the spin rate follows the frame
 * rate.
 */
using UnityEngine;

public class tireRevolve: MonoBehaviour {
	public float _x;
	public float _y;
	public float _z;
	// Update is called once per frame
	void Update () {
		this.transform.Rotate (new Vector3 (_x, _y, _z));
	}
}
