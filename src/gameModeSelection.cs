/*
 * On start, fades bg1 in from transparent over one second and has the shared gameConfigs instance
 * run its level-complete page actions and hide its popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class gameModeSelection : MonoBehaviour {
	
	public GameObject[] allElements;
	public GameObject bg1;
	public AudioClip popsSound;
		private float _delay=1;
	private AndroidJavaClass jo;
	
	void Start()
	{
		iTween.FadeFrom(bg1,iTween.Hash("a",0,"time",1,"delay",0));
		runActions();
	}		
	void runActions()
	{
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
		gameConfigs.mee.hidePoup();
	}
	
	
	IEnumerator _playSounds()
	{
		yield return new WaitForSeconds(1);
		
		for(int i=0;i<allElements.Length ;i++)
		{
			SoundManager.Instance.PlayAudioClip(popsSound);
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	void animateAllButtons()
	{
		foreach(GameObject go in allElements)
		{
			// A missing element ends the loop, so the elements after it are not animated.
			if(!go)
			{
			return;
			}
			// Grows before use: first element at 1.15 s, then every 0.15 s.
			_delay+=0.15f;
			iTween.ScaleFrom(go,iTween.Hash("x",0,"y",0,"z",0,"time",1,"delay",_delay));
		}
		return;
	}
	
}
