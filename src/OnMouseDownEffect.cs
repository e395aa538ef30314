/*
 * Plays press feedback on mouse-down using optional iTween "from" tweens of half a second each:
 * scale, fade and a small vertical move. Unless HideScoresRestrict is set, it also hides the
 * horizontal slider after 0.2 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnMouseDownEffect : MonoBehaviour {

	List<bool>myList = new List<bool>();

	private bool tweenExist;
	public MyEffectType some;
	public bool HideScoresRestrict; //this for home,single,multi => this gameObjects shuldnot restrict Scroller
	public bool scale,fade,posY;

	void OnMouseDown()
	{
		// An iTween component still on the object means a tween is running, so a new press is
		// ignored instead of stacking tweens.
		if(GetComponent<iTween>()){ return;}
		if(scale)
		iTween.ScaleFrom(gameObject,iTween.Hash("x",gameObject.transform.localScale.x * 0.8f,"y",gameObject.transform.localScale.y * 0.8f,"z",0.5f,"time",0.5f));
		if(fade)
		iTween.FadeFrom(gameObject,iTween.Hash("a",0.5f,"time",0.5f));
		if(posY)
		iTween.MoveFrom(gameObject,iTween.Hash("y",gameObject.transform.localPosition.y  - 0.1f,"time",0.5f));
		if(HideScoresRestrict == false)
		Invoke ("HideScroller",0.2f);
	}
	
	void HideScroller ()
	{
		if(SliderControlHorizontal.mee)
			SliderControlHorizontal.mee.HideMe ();
	}
}
