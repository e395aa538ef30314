/*
 * Keeps a global mute flag that is saved in PlayerPrefs and mirrored onto both sound managers and
 * this object's sprite. Awake restores the flag, and each click flips it and saves it.
 */
using UnityEngine;

public class mute : MonoBehaviour {
	public static bool mute1=false;
	public Sprite muteTex;
	public Sprite unMuteTex;
	// Use this for initialization
	void Awake () {
		mute1=bool.Parse(PlayerPrefs.GetString(GameEnums.isMuted,"false"));
		SetMuteTexture();		Debug.Log("SetMuteTexture "+mute1);
	}
	
	void OnMouseDown(){
		mute1=!mute1;
		// The flag is saved as the string "True" or "False", which bool.Parse reads back.
		PlayerPrefs.SetString(GameEnums.isMuted,mute1+"");
		SetMuteTexture();
	}
	
	void SetMuteTexture(){
		if (mute1) {
				transform.GetComponent<SpriteRenderer>().sprite=muteTex;
		}else{
			transform.GetComponent<SpriteRenderer>().sprite=unMuteTex;
		}
		
			SoundManager.Instance.IsMute=mute1;
			BGSoundManager.Instance.IsMute=mute1;
	}
}
