/*
 * Drags targetObj sideways with the pointer. While its x lies strictly between -4.2 and 0.6, it
 * eases toward an offset of -diff/200; if it leaves that range, it is snapped back just inside.
 */
using UnityEngine;

public class objectsSlide : MonoBehaviour {
	Vector2 pos1,pos2;
	float diff;
	public GameObject targetObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if (gameObject.activeInHierarchy) {
	
			if (Input.GetMouseButtonDown (0)) {
				pos1 = Input.mousePosition;
			}
			if (Input.GetMouseButton (0)) {
				pos2 = Input.mousePosition;
				diff = pos1.x - pos2.x;
			}
			
			
						// Example: a 100-pixel drag to the left gives diff 100 and a target 0.5
						// units left, and each frame covers a 2*deltaTime share of that gap. diff
						// keeps its last value after release.
						if (targetObj.transform.position.x > -4.2f && targetObj.transform.position.x < 0.6f) {
									targetObj.transform.position = Vector3.Lerp (targetObj.transform.position, targetObj.transform.position + new Vector3 (-diff / 200, 0, 0), 2 * Time.deltaTime);
								}
				
			if (targetObj.transform.position.x < -4.2f) {
				// Clamps to -4.199 and 0.599 rather than to the bounds themselves, so x stays
				// inside the open range and the easing above keeps working.
				targetObj.transform.position = new Vector3 (-4.199f,targetObj.transform.position.y,targetObj.transform.position.z);
			}else if (targetObj.transform.position.x > 0.6f) {
				targetObj.transform.position = new Vector3 (0.599f,targetObj.transform.position.y,targetObj.transform.position.z);
			}
		
				if (Input.GetMouseButtonUp (0)) {
						pos2 = Input.mousePosition;
						diff = pos1.x - pos2.x;
					}
		
		}
	}
}
