/*
 * On a click, starts loading the character selection scene asynchronously after a 0.3 second
 * delay.
 */
using UnityEngine;

public class HomeOnDown : MonoBehaviour {

	void Start () {
	
	}
	
	void OnMouseDown () {
	
	Invoke("loadLevel",0.3f);
	}
	void loadLevel(){
	Application.LoadLevelAsync ("characterSelection");
	}
}
