/*
 * Draws an immediate-mode panel for one PlanetaryGravity. The panel can reload the scene and flip
 * the gravity direction. Its sliders write Mass and RangeOfGravity straight back on every OnGUI
 * pass.
 */
using UnityEngine;


public class GravityGUI : MonoBehaviour {
	public PlanetaryGravity BlackHoleGravity;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnGUI()
	{

		if(GUI.Button(new Rect(10,10,100,20),"Reset"))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		if(GUI.Button(new Rect(110,10,200,20),"Gravity Type :: " + BlackHoleGravity.gravityType.ToString()))
		{
			if(BlackHoleGravity.gravityType == PlanetaryGravity.GravityType.Gravity)
				BlackHoleGravity.gravityType =PlanetaryGravity.GravityType.AntiGravity;
			else
				BlackHoleGravity.gravityType =PlanetaryGravity.GravityType.Gravity;
		}
		GUI.Label(new Rect(10,40,100,20),"Mass : " + BlackHoleGravity.Mass + " KG");
		// The slider returns a value clamped to 0–1000, and it is assigned back each pass, so
		// dragging takes effect at once.
		BlackHoleGravity.Mass = GUI.HorizontalSlider(new Rect(110,40,100,20),BlackHoleGravity.Mass,0,1000);
		GUI.Label(new Rect(10,70,120,20),"Range : " + BlackHoleGravity.RangeOfGravity + " m");
		BlackHoleGravity.RangeOfGravity = GUI.HorizontalSlider(new Rect(110,70,100,20),BlackHoleGravity.RangeOfGravity,0,1000);

		GUI.color = Color.red;
		GUI.Label(new Rect(10,Screen.height-30,400,20),"Press ESC to load demo selection screen");
		// Per the on-screen label, scene index 0 is the demo selection screen.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(0);
	}
}
