/*
 * Pause overlay. While enabled it mutes sound effects, and when disabled it restores them from
 * mute.isMuted. While Gui_PlayArea.gamePause is set, taps cast through the play area's UI camera
 * pick reset, home or close. Each choice sets Time.timeScale back to 1 before reloading the level,
 * going to the menu or resuming.
 */
using UnityEngine;
using System.Collections;

public class pauseScreen : MonoBehaviour {
	GUITexture menuBg;
	private RaycastHit hit = new RaycastHit();
	private Ray ray;
	public Transform audioBtn;
	public SpriteRenderer resetBtn;
	public SpriteRenderer homeBtn;
	public SpriteRenderer mGamesBtn;
	public SpriteRenderer closeBtn;
	public string levelName;
	
	// Use this for initialization
	void Start () {
		levelName=Application.loadedLevelName;
	}
	
	void OnEnable(){
		SoundManager.Instance.IsMute=true;
		print("OnEnable "+AudioListener.volume);
	}
	
	void OnDisable(){
		print("OnDisable "+AudioListener.volume);
		SoundManager.Instance.IsMute=mute.isMuted;
	}
	
	public Color selectedOverColor;

	// Update is called once per frame
	void Update () {
		if (!Gui_PlayArea.gamePause) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {
			ray=Gui_PlayArea.gui.UICamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				if(hit.transform.name=="reset"){
					// Time.timeScale is restored before any scene load so the next scene runs at
					// normal speed.
					Time.timeScale=1;
					resetFun();
				}
				if(hit.transform.name=="home"){
					print("hit to"+hit.transform.name);
					Time.timeScale=1;
					Application.LoadLevel("Menu");
				}
				if(hit.transform.name=="closebutton"){
					Time.timeScale=1;
					continueGame();
					BGSoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.GameBgSound);
				}
			
			}
			
		}
	
	}
	
	IEnumerator loadLevelWithDelay(string name){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(name);
	}
	
	void continueGame(){
		// SetActive(false) calls OnDisable right away, so the effects mute is restored from
		// mute.isMuted before the flag is cleared below.
		gameObject.SetActive (false);
		Time.timeScale = 1;
		Gui_PlayArea.gamePause=false;
		if (mute.isMuted) {
			mute.isMuted=false;
		}
	}
	
	void resetFun(){
		gameObject.SetActive (false);
		Time.timeScale = 1;
		Gui_PlayArea.gamePause=false;
		Application.LoadLevel(Application.loadedLevelName);
		if (mute.isMuted) {
			mute.isMuted=false;
		}
	}
}
