/*
 * Requests an AutoFade scene change with a cyan fade on every frame.
 */
using UnityEngine;

public class screenTransition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		AutoFade.LoadLevel ("SM3DLevel-1Change", 1, 1, Color.cyan);
	}
}
