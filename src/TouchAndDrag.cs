/*
 * Lets the mouse pick up and drag objects using this object's camera. A click selects any object
 * with a rigidbody it hits that is not tagged Fluid, records its distance from the camera and
 * freezes its rigidbody. While the button is held, the object is placed on the mouse ray at that
 * same distance. Releasing the button unfreezes it.
 */
using UnityEngine;

public class TouchAndDrag : MonoBehaviour {

	public Transform SelectedGameObject;
	private float distance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(SelectedGameObject){
			if(Input.GetMouseButtonUp(0)){
				// Constraints go to None rather than to whatever they were before selection.
				SelectedGameObject.rigidbody.constraints = RigidbodyConstraints.None;
				SelectedGameObject = null;
			}
			else if(Input.GetMouseButton(0)){
				Vector2 v2 = Input.mousePosition;
				Ray ray = camera.ScreenPointToRay(v2);
				// Because the distance is fixed at pick-up, the object moves on a sphere around
				// the camera.
				SelectedGameObject.position = ray.GetPoint(distance);
			}
		}
		else if(Input.GetMouseButtonDown(0)){
			Vector2 v2 = Input.mousePosition;
			Ray ray = camera.ScreenPointToRay(v2);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 1000)){
				GameObject go = hit.collider.gameObject;
				if(go.tag != "Fluid" && go.rigidbody){
					SelectedGameObject = go.transform;
					distance = (SelectedGameObject.position - camera.transform.position).magnitude;
					// Freezing position and rotation stops gravity and collisions from fighting
					// the direct position writes; objects without a rigidbody are not picked.
					SelectedGameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | 
						RigidbodyConstraints.FreezeRotationY |
						RigidbodyConstraints.FreezeRotationZ |
						RigidbodyConstraints.FreezePosition;
				}
			}
		}
	}

	void OnGUI(){
		GUI.color = Color.red;
		GUI.Label (new Rect (10, 10, 100, 100), "Select and drag");
		//navigation
		GUI.Label(new Rect(10,Screen.height-30,400,20),"Press ESC to load demo selection screen");
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel (0);
		}
	}

}
