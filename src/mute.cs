/*
 * Keeps a global mute flag that is saved in PlayerPrefs and mirrored onto both sound managers and
 * this object's sprite. Awake restores the flag, and each click flips it and saves it.
 */
using UnityEngine;

public class mute : MonoBehaviour {
	public static bool isMuted=false;
	public Sprite muteTex;
	public Sprite unMuteTex;
	// Use this for initialization
	void Awake () {
		isMuted=bool.Parse(PlayerPrefs.GetString(GameEnums.isMuted,"false"));
		SetMuteTexture();		Debug.Log("SetMuteTexture "+isMuted);
	}
	
	void OnMouseDown(){
		isMuted=!isMuted;
		// The flag is saved as the string "True" or "False", which bool.Parse reads back.
		PlayerPrefs.SetString(GameEnums.isMuted,isMuted+"");
		SetMuteTexture();
	}
	
	void SetMuteTexture(){
		if (isMuted) {
				transform.GetComponent<SpriteRenderer>().sprite=muteTex;
		}else{
			transform.GetComponent<SpriteRenderer>().sprite=unMuteTex;
		}
		
			SoundManager.Instance.IsMute=isMuted;
			BGSoundManager.Instance.IsMute=isMuted;
	}
}
