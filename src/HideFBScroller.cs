/*
 * Hides the horizontal slider's shared instance on wake, if one exists.
 */
using UnityEngine;

public class HideFBScroller : MonoBehaviour {


			void Awake(){
			if(SliderControlHorizontal.mee)
				SliderControlHorizontal.mee.HideMe();
		}
}
