/*
 * Drives the main menu. On load it resets and animates the buttons and title pieces, starts the
 * menu music, and passes an install referrer read from Java to the game config. Each frame, a left
 * click is raycast from the main camera, and the name of the hit object selects an action:
 * toggling the settings popup, starting the game after half a second, or opening leaderboards and
 * achievements. The static showSettings flag tracks whether the popup is open, and show applies
 * the matching fades and scales.
 */
using UnityEngine;
using System.Collections;

public class MenuPage : Prime31.MonoBehaviourGUI {
	public GameObject title;
	public GameObject Player;
	public GameObject Gplus;
	public GameObject FBShare;
	public GameObject Settings;
	public GameObject SettingsPop;
	public GameObject SettingsClose;
	public GameObject audioBtn ;
	public GameObject MgBtn;
	public GameObject Lboard;
	public GameObject Achievments;
	public GameObject playBtn;
	public GameObject Mg;
	public AudioClip Menu_BG;
	/// <summary>
	/// Static, so it counts menu loads across the whole run.
	/// </summary>
	public static int showedtimes ;
	static bool showSettings = false;
	AsyncOperation op;
	RaycastHit hit;
	Ray ray;
	public GameObject title1,title2,title3,title4,bg1;
    public GameObject settingsPatch;
	public GUIStyle buyProSkin ;
    public static bool isSinglePlayer = true;
    float _delay = 4;
    public GameObject[] allElements;
	// Use this for initialization
	void Awake () 
	{
        showedtimes++;
        animateAllButtons();
		audio.mute = mute.isMuted;
		 
		BGSoundManager.Instance.PlayAudioClip (Menu_BG);   
		if(PopupManager.mee){
		PopupManager.mee.blurBoard.SetActive(false);
		}
		
		iTween.MoveTo(Player.gameObject,iTween.Hash("z",0,"time",5,"delay",0)); 
		StartCoroutine(PlayAudio());  
		titleEffect();
		MironoMultiManager.mee.allPagesStart ();
		gameConfigs.mee.runActions (gameConfigs.MENU_page);

		// The referrer is fetched by calling a static Java method through AndroidJavaClass and is
		// passed on to GameConfigs2015.myreferrer.
		gameConfigs.jo = new AndroidJavaClass ("com.example.passmsg.MainActivity");
		string referrerId = gameConfigs.jo.CallStatic<string>("getReferrernow");
		MonoBehaviour.print ("balatm got referrer in Menu page Unity.." + referrerId);
		
		GameConfigs2015.mee.myreferrer (referrerId);

	}

    /// <summary>
    /// Zero-time tweens hide the settings pieces at once. Each entry of allElements then scales in
    /// with a delay 0.15 s longer than the previous one, starting at 4.15 s because _delay begins
    /// at 4 (4.15, 4.3, 4.45 and so on). A null entry stops the loop, so entries after it get no
    /// animation.
    /// </summary>
    void animateAllButtons()
    {
        iTween.FadeTo(settingsPatch.gameObject, iTween.Hash("a", 0,"time",0,"delay", 0,"easetype", "easeincubic"));
		iTween.FadeTo(SettingsPop.gameObject,iTween.Hash("alpha",0,"time",0,"delay", 0));
        showSettings = false;
        settingsPatch.SetActive(false);
		iTween.FadeTo(audioBtn.gameObject,iTween.Hash("alpha",0,"time",0,"delay", 0));
		iTween.FadeTo(MgBtn.gameObject,iTween.Hash("alpha",0,"time",0,"delay", 0));
		iTween.ScaleTo(audioBtn,iTween.Hash("x",0,"y",0,"z",1,"time",0.5f));
		iTween.ScaleTo(MgBtn,iTween.Hash("x",0,"y",0,"z",1,"time",0.5f));
        foreach (GameObject go in allElements)
        {
			if(!go){break;}
            _delay += 0.15f;
            iTween.ScaleFrom(go, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1, "delay", _delay));
        }
    }

	/// <summary>
	/// The title parts pop in one after another, starting at 2.5, 3, 3.5 and 4 seconds.
	/// </summary>
	void titleEffect(){

        iTween.ScaleFrom(title1.gameObject, iTween.Hash("y", 0, "time", 0.6f, "delay", 2.5f, "easetype", "easeOutElastic"));
        iTween.ScaleFrom(title2.gameObject, iTween.Hash("y", 0, "time", 0.6f, "delay", 3, "easetype", "easeOutElastic"));
        iTween.ScaleFrom(title3.gameObject, iTween.Hash("x", 0, "z", 0, "time", 2, "delay", 3.5f));
        iTween.FadeFrom(title4.gameObject, iTween.Hash("a", 0, "time", 2, "delay", 4, "easetype", "easeincubic"));
				
	}
	/// <summary>
	/// true brings the audio and extra buttons to half scale and full alpha, and snaps the popup to
	/// y -0.34 before fading it in; false runs the reverse. settingsPatch is activated or
	/// deactivated at once, so its 1-second fade is visible only when opening.
	/// </summary>
	void show(bool visible){
		if(visible){
			iTween.FadeTo(audioBtn.gameObject,iTween.Hash("alpha",1,"time",0.5f));
			iTween.FadeTo(MgBtn.gameObject,iTween.Hash("alpha",1,"time",0.5f));
            iTween.ScaleTo(audioBtn, iTween.Hash("x", 0.5f, "y", 0.5f, "z",1  , "time", 1f));
	        iTween.ScaleTo(MgBtn, iTween.Hash("x", 0.5f, "y", 0.5f, "z",1  , "time", 1f));
			iTween.MoveTo(SettingsPop.gameObject,iTween.Hash("y",-0.34f,"time",0,"delay",0));
			iTween.FadeTo(SettingsPop.gameObject,iTween.Hash("alpha",1,"time",0.5f));
            iTween.FadeTo(settingsPatch.gameObject, iTween.Hash("a", 1,  "time", 1, "delay", 0, "easetype", "easeincubic"));
            settingsPatch.SetActive(true);
		}
		else{
			iTween.FadeTo(audioBtn.gameObject,iTween.Hash("alpha",0,"time",0.5f));
			iTween.FadeTo(MgBtn.gameObject,iTween.Hash("alpha",0,"time",0.5f));
            iTween.ScaleTo(audioBtn, iTween.Hash("x", 0, "y", 0, "z",1  , "time", 0.5f));
            iTween.ScaleTo(MgBtn, iTween.Hash("x", 0, "y", 0, "z",1  , "time", 0.5f));
			iTween.FadeTo(SettingsPop.gameObject,iTween.Hash("alpha",0,"time",0.5f));
            iTween.FadeTo(settingsPatch.gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0, "easetype", "easeincubic"));
            settingsPatch.SetActive(false);
		}
	}

    /// <summary>
    /// Delays this page's own AudioSource by 1.5 seconds after load.
    /// </summary>
    IEnumerator PlayAudio()
    {
		yield return new WaitForSeconds(1.5f);
        audio.Play();
    }

	
	/// <summary>
	/// Object names are matched exactly, so renaming "Settings", "sttingClose", "PlayButton",
	/// "Lboards" or "Acivements" in the scene stops that button from responding.
	/// </summary>
	void Update(){
	if(Input.GetMouseButtonDown(0))
    {
	     ray = Camera.main.ScreenPointToRay(Input.mousePosition);    
        if (Physics.Raycast(ray, out hit))
        {   
            if(hit.transform.name == "FBShare")
        	{}
            if(hit.transform.name == "Settings")
            {
                // The Settings button toggles the popup; each menu visit starts with it hidden.
                if (!showSettings)
                   {
						show(true);
                        showSettings = true;
                   }
                else
                   {
						show(false);
                        showSettings = false;
                   }
            }
            if(hit.transform.name =="sttingClose")
            {
				show(false);
                showSettings =false;
            }
            if(hit.transform.name =="PlayButton")
            {
                // gotoGameMode runs 0.5 seconds after the press through Invoke, which finds the
                // method by its name, so renaming _gotogameMode breaks it without an error.
                Invoke("_gotogameMode",0.5f);
            }
            if(hit.transform.name =="Lboards")
            {
                // When the player is not signed in, the tap only starts sign-in; a later tap, once
                // signed in, opens the board.
                if (!PlayGameServices.isSignedIn())
                   {
                      PlayGameServices.authenticate();
                   }
                   else
                   {
                      PlayGameServices.showLeaderboard(GSConfig.LB_1);
                   }
            }
            if(hit.transform.name =="Acivements")
            {
						if (!PlayGameServices.isSignedIn())
						{
						   PlayGameServices.authenticate();
						}
						else
						{
						   PlayGameServices.showAchievements();
						}
            }
                    
                
        }
    }
    }


    void _gotogameMode()
    {
	    MironoMultiManager.mee.gotoGameMode();
    }
}
