/*
 * Draws three stacked buttons, and each one loads a demo scene by name, so the strings must match
 * scene names in the build settings.
 */
using UnityEngine;

public class SelectionScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
		if (GUI.Button (new Rect (10, 10, 400, 20), "Gravity/AntiGravity (Attraction force/Replusion force)")) 
		{
			Application.LoadLevel("GravityTestScene");
		}
		
		if (GUI.Button (new Rect (10, 40, 400, 20), "Projectile (Same altitute only)")) 
		{
			Application.LoadLevel("ProjectileDemo");
		}
		
		if (GUI.Button (new Rect (10, 70, 400, 20), "Buoyancy")) 
		{
			Application.LoadLevel("BuoyancyDemo");
		}
	}
}
