using UnityEngine;
using System.Collections;

public class blinkEffect : MonoBehaviour {

	private Hashtable tweenParams;
	public Color targetColor = Color.cyan;
public float tweenDuration = 3.0f;
public int delayForTween = 2;
	Hashtable args;
	Hashtable args2;
	public Color col1;
	public Color col2;
	void Start () {
	}
	

	
	void Awake()
	{
		args = new Hashtable();
		args.Add("x",gameObject.transform.localScale.x*1.1f);
		args.Add("y",gameObject.transform.localScale.y*1.1f);
		args.Add("z",gameObject.transform.localScale.z*1.1f);
		args.Add("time",1);	
		args.Add("loopType", "pingPong");
		args.Add("delay",0.1f);
		args.Add("easetype", "linear");
		
		
		args2 = new Hashtable();		
		args2.Add("color",col1);
		args2.Add("time",1);	
		args2.Add("loopType", "pingPong");
		args2.Add("delay",0.1f);
		args2.Add("easetype", "linear");
		
		
		Invoke("tweenIT",delayForTween);
	}	
	
	void tweenIT()
	{
		iTween.ScaleTo(gameObject,args);
		iTween.ColorTo(this.gameObject,args2);
	}
}
