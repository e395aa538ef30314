/*
 * Makes its object pulse: delayForTween seconds after Awake, looping ping-pong iTween tweens start
 * that grow it to 1.1 times its Awake scale and shift its color toward col1, each leg taking one
 * second.
 */
using UnityEngine;
using System.Collections;

public class blinkEffect : MonoBehaviour {

	private Hashtable tweenParams;
	public Color targetColor = Color.cyan;
public float tweenDuration = 3.0f;
public int delayForTween = 2;
	Hashtable scaleArgs;
	Hashtable colorArgs;
	public Color col1;
	public Color col2;
	void Start () {
	}
	

	
	void Awake()
	{
		scaleArgs = new Hashtable();
		// Targets use the scale seen in Awake, e.g. a scale of 2 pulses up to 2.2.
		scaleArgs.Add("x",gameObject.transform.localScale.x*1.1f);
		scaleArgs.Add("y",gameObject.transform.localScale.y*1.1f);
		scaleArgs.Add("z",gameObject.transform.localScale.z*1.1f);
		scaleArgs.Add("time",1);	
		scaleArgs.Add("loopType", "pingPong");
		scaleArgs.Add("delay",0.1f);
		scaleArgs.Add("easetype", "linear");
		
		
		colorArgs = new Hashtable();		
		colorArgs.Add("color",col1);
		colorArgs.Add("time",1);	
		colorArgs.Add("loopType", "pingPong");
		colorArgs.Add("delay",0.1f);
		colorArgs.Add("easetype", "linear");
		
		
		Invoke("tweenIT",delayForTween);
	}	
	
	void tweenIT()
	{
		iTween.ScaleTo(gameObject,scaleArgs);
		iTween.ColorTo(this.gameObject,colorArgs);
	}
}
