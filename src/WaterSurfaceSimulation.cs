/* --- Script Description---
 * This script is added to a object in the hierarchy. 
 * The object's material texture is then cartoonly animated to simulate the effect of ocean/river movements.
 */
using UnityEngine;

[AddComponentMenu("Sample Tools/Add Offset Animation Script")]
public class WaterSurfaceSimulation : MonoBehaviour {
	
	/// <summary>
	/// Both offsets accumulate without wrapping, and the detail layer drifts the opposite way at
	/// half speed.
	/// </summary>
	Vector2 MainTextureOffset = Vector2.zero;
	Vector2 DetailTextureOffset = Vector2.zero;
	 Material AssignedMaterial;
	public float Speed = 1.0f; //default speed
	public bool X = true; 	   //animate texture along X axis
	public bool Y = true; 	   //animate textura along Y axis
	
	void Start() 
	{
		// Because sharedMaterial is used, the scrolling affects every renderer using this
		// material, not just this object.
		AssignedMaterial = renderer.sharedMaterial;
	}
	
	void Update() 
	{		
		if (X)
		{
			MainTextureOffset.x += Time.deltaTime*Speed;
			DetailTextureOffset.x -= Time.deltaTime*Speed/2;
		}
		if (Y)
		{
			MainTextureOffset.y += Time.deltaTime*Speed;
			DetailTextureOffset.y -= Time.deltaTime*Speed/2;	
		}
		
		AssignedMaterial.mainTextureOffset=MainTextureOffset;
		// The material's shader must have a texture property called _Detail for this to show.
		AssignedMaterial.SetTextureOffset ("_Detail" , DetailTextureOffset);
	}
}
