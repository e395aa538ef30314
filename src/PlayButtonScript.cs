/*
 * Makes a button pulse: five seconds after waking it starts looping between its size and 10%
 * larger while tinting toward col1, and a press plays whichever scale, fade or lift effects are
 * flagged.
 */
using UnityEngine;
using System.Collections;

public class playButtonScript : MonoBehaviour
{
	public SpriteRenderer targetSpriteRenderer;
	public Color targetColor = Color.cyan;
	public float tweenDuration = 3;
	public Color col1, col2;
	private Hashtable tweenParams;
	private Hashtable scaleArgs,colorArgs;
	public bool scale,fade,posY;

	void Start ()
	{

	}
		
	void Awake ()
	{
		scaleArgs = new Hashtable ();
		// The 1.1 factor applies to the scale read at Awake, so a scale set later is not the pulse
		// base.
		scaleArgs.Add ("x", this.gameObject.transform.localScale.x * 1.1f);
		scaleArgs.Add ("y",  this.gameObject.transform.localScale.y * 1.1f);
		scaleArgs.Add ("z", this.gameObject.transform.localScale.z * 1.1f);
		
		scaleArgs.Add ("time", 1);
		scaleArgs.Add ("loopType", "pingPong");
		scaleArgs.Add ("delay", .1f);
		scaleArgs.Add ("easetype", "linear");
		
		colorArgs = new Hashtable ();
		colorArgs.Add ("color", col1);
		colorArgs.Add ("time", 1);
		colorArgs.Add ("loopType", "pingPong");
		colorArgs.Add ("delay", .1f);
		colorArgs.Add ("easetype", "linear");
		Invoke ("tweenIT", 5);
	}
	
	void tweenIT ()
	{
		iTween.ScaleTo (this.gameObject, scaleArgs);
		iTween.ColorTo (this.gameObject, colorArgs);
	}
	
	/// <summary>
	/// Each From tween jumps to the given value and eases back over half a second, for example from
	/// 80% size or from 0.1 lower.
	/// </summary>
	void OnMouseDown ()
	{
		if (scale) {
			iTween.ScaleFrom (this.gameObject, iTween.Hash ("x", this.gameObject.transform.localScale.x * .8f, "y", this.gameObject.transform.localScale.y * .8f, "z", .5f, "time", .5f));
		}
		if (fade) {
			iTween.FadeFrom (this.gameObject, iTween.Hash ("a", 0.5f, "time", .5f));
		}
		if (posY) {
			iTween.MoveFrom (this.gameObject, iTween.Hash ("y", this.gameObject.transform.localPosition.y - .1f, "time", .5f));
		}
	}
}
