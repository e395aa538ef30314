/*
 * Drives a shader sweep while enabled: every 0.01 s "_Progress" rises by 0.01 until it reaches
 * 0.95, then after one second "_ProgressRev" rises by 0.02 until 0.8 and stops.
 */
using UnityEngine;

public class nxtMissionAnim : MonoBehaviour {

	int tempNum;
	public Renderer _thisRenderer;

	void Awake ()
	{
		_thisRenderer=this.renderer;
	}

	void OnEnable ()
	{
		InvokeRepeating ("_Progress", 0f, 0.01f);
	}

	float val=0;
	void OnDisable ()
	{
		CancelInvoke ("_Progress");
		CancelInvoke ("_Progress2");
		// Resetting val lets the next enable restart the sweep from zero.
		val = 0;
	}

	void _Progress ()
	{
		val += 0.01f ;
		_thisRenderer.material.SetFloat ("_Progress", val);
			
			if (val >= 0.95f) {
				val = 0;
			CancelInvoke ("_Progress");
			InvokeRepeating ("_Progress2", 1f, 0.01f);
			}
		}


	void _Progress2 ()
	{
		val += 0.02f ;
		_thisRenderer.material.SetFloat ("_ProgressRev", val);

		if (val >= 0.8f) {
			val = 0;
			CancelInvoke("_Progress2");
		}
	}
}
