/*
 * Rotates this object to 180 degrees on z over three seconds, repeating endlessly.
 */
using UnityEngine;

public class raysAnim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		iTween.RotateTo (this.gameObject, iTween.Hash ("z", 180, "time", 3, "loopType", "loop", "delay", .1f, "easetype", "linear"));
	}
}
