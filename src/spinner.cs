/*
 * Spins the object one degree about y each frame, and moves myHero to local x 16 or 25 when the
 * left or right arrow is pressed.
 */
using UnityEngine;

public class spinner : MonoBehaviour {
public GameObject myHero;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0,1,0));
	
	
	if (Input.GetKeyDown(KeyCode.LeftArrow)) {
		myHero.transform.localPosition=new Vector3(16,0,0);
	}
	if (Input.GetKeyDown(KeyCode.RightArrow)) {
		myHero.transform.localPosition=new Vector3(25,0,0);
	}
	}
}
