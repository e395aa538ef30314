/*
 * Scrolls the texture of the material at indexValue over time: vertically when front is set and
 * horizontally otherwise, with backward or ToLeft reversing the direction.
 */
using UnityEngine;

public class ArrowPanelAnimation : MonoBehaviour {
	public bool ToLeft = false ;
	public bool backward = false;
	public bool front = false;
	public float offset;
	public int indexValue;
	public bool StartAnimation = true;
	public float AnimationSpeed = 1F;

	// Update is called once per frame
	void FixedUpdate () 
	{
		// The offset comes from elapsed time rather than a running sum, so speed 2 at 3 s gives 6
		// whatever the step rate.
		offset = Time.time * AnimationSpeed;

		if(front){

			if (backward) {
				offset = offset * (-1);
			}
			renderer.materials[indexValue].mainTextureOffset = new Vector2(renderer.materials[indexValue].mainTextureOffset.x, offset);
			
			if(offset >= 10 || offset <= -10){
				offset = 0;
			}
		}
		else {
			if (ToLeft) {
				offset = offset * (-1);
			}
			renderer.materials[indexValue].mainTextureOffset = new Vector2(offset,renderer.materials[indexValue].mainTextureOffset.y);
			
			if(offset >= 10 || offset <= -10){
				offset = 0;
			}
		}
	}
}
