/*
 * At start, the brick named MainBrick clones itself into LengthTimes columns spaced 5 units along
 * its forward, each HeightTimes bricks tall.
 */
using UnityEngine;

public class WallCreator : MonoBehaviour {
	
	Vector3 lastLoc;
	public int LengthTimes = 10;
	public int HeightTimes = 10;

	// Use this for initialization
	void Start () {
		// Clones also run Start, but Unity names them with a (Clone) suffix, so only the original
		// builds the wall and the clones do not multiply.
		if(name != "MainBrick")
			return;
		
		lastLoc = transform.position;
		for(int i = 0; i < LengthTimes; i++){
			Vector3 loc = lastLoc + transform.forward * 5f;
			GameObject obj = Instantiate(this.gameObject) as GameObject;			
			obj.transform.eulerAngles = transform.eulerAngles;
			obj.transform.position = loc;
			
			for(int j = 1; j < HeightTimes; j++){
				GameObject obj1 = Instantiate(this.gameObject) as GameObject;
				obj1.transform.eulerAngles = transform.eulerAngles;
				Vector3 loc1 = loc;
				// Only up.y is used, so for an upright brick j = 2 puts the clone 10 units above
				// its column base.
				loc1.y += transform.up.y * j * 5f;
				obj1.transform.position = loc1;
			}
			lastLoc = loc;
		}
	}
}
