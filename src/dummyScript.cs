/*
 * Drives two shader reveal passes: on enable it raises the material's _Progress from 0 to 1 in
 * 0.01 steps, then after one second raises _ProgressRev twice as fast.
 */
using UnityEngine;

public class dummyScript : MonoBehaviour {
	
	int tempNum;
	public Renderer _thisRenderer;
	float val=0;
	
	void Awake()
	{
		_thisRenderer=renderer;
	}
	
	void OnEnable()
	{
	InvokeRepeating("_Progress",0,0.01f);
	}
	
	void _Progress()
	{
	val+=0.01f;
	_thisRenderer.material.SetFloat("_Progress",val);
	if(val >=1)
	{
	val=0;
	CancelInvoke("_Progress");
	InvokeRepeating("_Progress2",1f,0.01f);
	}
	}
	
	void _Progress2()
	{
	val+=0.02f;
	_thisRenderer.material.SetFloat("_ProgressRev",val);
	if(val >=1)
	{
	val=0;
	CancelInvoke("_Progress2");
	}
	}
}
