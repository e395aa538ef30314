using UnityEngine;
using YourCommonTools;
using ex2D;

public class store_tweener : MonoBehaviour
{
	GUITexture touch;
	Vector2 currentPos;
	float dragY;
	public GameObject TargetObject;
	// Use this for initialization
	void Start ()
	{
		touch = GameObject.Find ("Touch_tex").guiTexture;
		touch.pixelInset = new Rect (-Screen.width / 2, -Screen.height / 2.5f, Screen.width, Screen.height / 1.4f);
		print (TargetObject.gameObject.transform.position.y);
#if !NIT_BUILD
		if (PopupManager.mee != null) {
				PopupManager.mee.hideAllPopups ();
		}
#endif
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetMouseButtonDown (0)) {
			if (touch.HitTest (Input.mousePosition)) {
				currentPos = Input.mousePosition;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			print(" :: "+TargetObject.gameObject.transform.position.y);
			if (TargetObject.gameObject.transform.position.y < -5.7f) {
				TargetObject.gameObject.transform.position = new Vector3 (TargetObject.gameObject.transform.position.x,-5.7f, TargetObject.gameObject.transform.position.z);
			}
			if (TargetObject.gameObject.transform.position.y > 5.5f) {
				TargetObject.gameObject.transform.position = new Vector3 (TargetObject.gameObject.transform.position.x, 5.5f, TargetObject.gameObject.transform.position.z);
			}
			
		}
		if (Input.GetMouseButton (0)) {
			
			if (touch.HitTest (Input.mousePosition)) {
				dragY = Input.mousePosition.y - currentPos.y;
				if (dragY > 0) {
					if (TargetObject.gameObject.transform.position.y < 6.5f) {
						TargetObject.gameObject.transform.position = new Vector3 (TargetObject.gameObject.transform.position.x, TargetObject.gameObject.transform.position.y + 0.25f, TargetObject.gameObject.transform.position.z);
					}
				}
				if (dragY < 0) {
					if(TargetObject.gameObject.transform.position.y> -6.5f){
						print(TargetObject.gameObject.transform.position.y+"  ::  "+dragY);
				TargetObject.gameObject.transform.position = new Vector3 (TargetObject.gameObject.transform.position.x, TargetObject.gameObject.transform.position.y - 0.25f, TargetObject.gameObject.transform.position.z);
					}
				}
			}
		}
	}
}
