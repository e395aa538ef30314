/*
 * Sizes the mute button to a sixth of the screen width, and on a click ray-casts into the scene to
 * act on objects named Home or Mg.
 */
using UnityEngine;
using YourCommonTools;

public class settings : MonoBehaviour
{
	GUITexture audioBtn;
	RaycastHit hit = new RaycastHit ();
	Ray ray = new Ray ();
	
	void Start ()
	{
		audioBtn = GameObject.Find ("mute").guiTexture;	
		audioBtn.pixelInset = new Rect (0, 0, Screen.width / 6f, Screen.width / 6f);
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Only objects with colliders can be hit; Home loads the Menu scene.
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform.name == "Home") {
					Application.LoadLevel ("Menu");
				}
				if (hit.transform.name == "Mg") {
					GameConfigs2015.moreGames ();
				}
			}
		}
	}
}
