/*
 * Clicking this object's collider calls GameConfigs2015.moreGames.
 */
using UnityEngine;

public class moregamesBtn : MonoBehaviour {
	GameObject count;
	GUIText countext;
	GUITexture notification;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown(){
		GameConfigs2015.moreGames();
	}
	
}
