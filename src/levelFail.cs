/*
 * Runs the game-over screen. On load it hides popups, starts a Parse score fetch, reads the
 * character unlock flags, plays the background music, arranges the play buttons, raises the stored
 * best distance and sends it to Parse, then runs this page's configured actions. Once the run has
 * stopped, OnGUI does one pass of bookkeeping guarded by runSaved: it adds the run's coins to the
 * saved total, works out the best distance, submits it to the leaderboard and unlocks achievements
 * by threshold. Update turns taps into scene changes or Play Game Services calls, and copies the
 * totals into the text meshes every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class levelFail : MonoBehaviour {

	GUITexture menuBg;
	GUITexture audioBtn;
	GUITexture resetBtn;
	GUITexture homeBtn;
	GUITexture mGamesBtn;
	GUITexture achivements;
	GUITexture google;
	
	GUITexture noAds;
	public TextMesh highTxt;
	public TextMesh Distance;
	public string levelName;
	int TotalCoins;
	public TextMesh Coins;
	int TotalDistancePrev;
	int TotalDistance;
	public GameObject fbButton;
	int BestDistance;
	public GameObject[] Buttons;
	public AudioClip bgSound;
	public AudioClip popsSound;
	
	/// <summary>
	/// Per-character unlock flags. They are filled in Awake only when characterSelTween.mee exists,
	/// and the same check guards the reads in OnGUI.
	/// </summary>
	int[] charsArr;
	public GameObject bg1;
	public GameObject[] allElements;
	/// <summary>
	/// Set after the end-of-run bookkeeping. OnGUI can run several times per frame, so this flag
	/// makes sure coins are added and scores are submitted only once per screen.
	/// </summary>
	bool runSaved;
	
	float _delay=1;
	public GUIStyle replayStyle;
	public GUIStyle menuStyle;
	public GUIStyle MgamesStyle;
	public GUIStyle LBoardsStyle;
	public GUIStyle AchivementsStyle;
	public GUIStyle patch;
	public GUIStyle TryAgainStyle;
	private GUIStyle textStyle=new GUIStyle();
	public GUIStyle textStyle2=new GUIStyle();
	public Font _font;
	
	private RaycastHit hit = new RaycastHit();
	private Ray ray;
	
	void Awake(){
		if (PopupManager.mee) {
			PopupManager.mee.hideAllPopups();
		}	
		if (FB.IsLoggedIn && fbButton) {
		}
		
		if (parseScoreLoaderScript.obj) {
			parseScoreLoaderScript.obj.getAllScoresFromParse(0);
		}
		
		if (characterSelTween.mee) {
			charsArr =PlayerPrefsX.GetIntArray(GameEnums.charsLockStatus,0,characterSelTween.mee.TOTAL);
		}
		
		BGSoundManager.Instance.PlayAudioClip(bgSound);
		BGSoundManager.Instance.SetVolume(50);
		// Order matters here: distanceFun writes the new best distance to PlayerPrefs before OnGUI
		// reads it back as TotalDistancePrev.
		managePlayButtons();
		distanceFun();
		runActionsFun();
	}
	
	/// <summary>
	/// Saves the positions of the first two slots, hides every button, then shows two of the three
	/// in those slots. Without missions it shows Buttons[0] and Buttons[2]; with missions it shows
	/// Buttons[2] and Buttons[1]. Buttons therefore needs at least three entries.
	/// </summary>
	void managePlayButtons(){
		Vector3 pos1=Buttons[0].transform.position;
		Vector3 pos2=Buttons[1].transform.position;
		for (int i=0;i<Buttons.Length;i++) {
			Buttons[i].SetActive(false);
		}
		if (!missionsScript.missionsEnabled) {
			Buttons[0].SetActive(true);
			Buttons[2].SetActive(true);
			Buttons[0].transform.position=pos1;
			Buttons[2].transform.position=pos2;
		}
		else{
			Buttons[1].SetActive(true);
			Buttons[2].SetActive(true);
			Buttons[2].transform.position=pos1;
			Buttons[1].transform.position=pos2;
		}
	}
	
	IEnumerator _playSounds(){
		yield return new WaitForSeconds(1);
		for (int i=0;i<allElements.Length;i++) {
			SoundManager.Instance.PlayAudioClip (popsSound);
			SoundManager.Instance.SetVolume (50);
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	void distanceFun(){
	
		// Keeps only the larger value, so the stored distance is a running best. With 800 stored,
		// a 950 run saves 950 and a 600 run leaves 800.
		if (SmoothFollowCs.distanceTraveled > (PlayerPrefs.GetInt (GameEnums.Distance))) {
			PlayerPrefs.SetInt (GameEnums.Distance, SmoothFollowCs.distanceTraveled);
		}
		
		if (InitializeParseUser.mee) {
			// The Parse key works out to "level0". The value sent is the stored best, not this
			// run's distance.
			InitializeParseUser.mee.saveUserDataToParse("level"+0,PlayerPrefs.GetInt (GameEnums.Distance));
		}
	}
	
	void runActionsFun(){
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
		gameConfigs.mee.hidePoup();
	}
	
	void animateAllButtons(){
		iTween.FadeFrom(bg1,iTween.Hash("a",0,"time",1,"delay",0));
		foreach (GameObject elem in allElements) {
			if (!elem) {
				return;
			}
			_delay+=0.15f;
			iTween.ScaleFrom(elem,iTween.Hash("x",0,"y",0,"z",0,"time",1,"delay",_delay));
		}
	}
	
	void OnGUI(){
	
		textStyle.normal.textColor = Color.white;
		textStyle.fontStyle =FontStyle.Normal;
		textStyle2.fontStyle =FontStyle.Bold;
		textStyle.font=_font;
		textStyle.fontSize=Screen.width/18;
		textStyle2.fontSize=Screen.width/20;
	
		if (PlyerMStright.playerStraight.StopRun) {
			if (runSaved == false) {
				// Adds this run's coins to the saved total. For example, 500 saved plus 120
				// collected stores 620, and that total drives the coin achievements below.
				TotalCoins = PlayerPrefs.GetInt (GameEnums.Coins) + Gui_PlayArea.gui.Coins;
				PlayerPrefs.SetInt (GameEnums.Coins, TotalCoins);
				
				TotalDistancePrev = PlayerPrefs.GetInt (GameEnums.Distance);
				TotalDistance = SmoothFollowCs.distanceTraveled;
				
				// If distanceTraveled has not changed since Awake, the stored value already
				// includes this run, so BestDistance equals TotalDistancePrev.
				if (TotalDistance > TotalDistancePrev) {
					BestDistance = TotalDistance;
				} else {
					BestDistance = TotalDistancePrev;
				}
				
				PlayGameServices.submitScore (GSConfig.LB_1, BestDistance);
					
					PlayGameServices.unlockAchievement (GSConfig.ACH_1, true);
					// ACH_1 unlocks on every finished run. The distance and coin thresholds are
					// strict, so a best of exactly 1000 does not unlock ACH_2 but 1001 does. A
					// 3500 best passes every lower threshold and unlocks ACH_2 through ACH_4.
					if (BestDistance > 1000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_2, true);
					}
					
					if (BestDistance > 2000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_3, true);
					}	
					if (BestDistance > 3000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_4, true);
					}	
					if (BestDistance > 5000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_5, true);
					}	
					
					if (TotalCoins > 10000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_6, true);
					}	
					if (TotalCoins > 25000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_7, true);
					}	
					if (TotalCoins > 50000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_8, true);
					}	
					
				
					//collect all fruits
					if (PlayerPrefs.GetInt(GameEnums.Fruits)>=100) {
						// Fruit and hat counts use >=, so exactly 100 qualifies.
						PlayGameServices.unlockAchievement (GSConfig.ACH_9, true);
					}	
					
					//collect all hats
					if (PlayerPrefs.GetInt(GameEnums.Hats)>=100) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_10, true);
					}	
					
					//collect ramses, cyborg, HexaBot, Yeti, professor
						if (characterSelTween.mee) {
						// Reads indices up to 15, so the stored array must hold at least 16
						// entries. A flag equal to 1 unlocks that character's achievement.
						if (charsArr[2]==1) {
							//ramses
							PlayGameServices.unlockAchievement (GSConfig.ACH_11, true);
						}
						if (charsArr[4]==1) {
							//cyborg
							PlayGameServices.unlockAchievement (GSConfig.ACH_12, true);
						}
						if (charsArr[9]==1) {
							//HexaBot
							PlayGameServices.unlockAchievement (GSConfig.ACH_13, true);
						}
						if (charsArr[14]==1) {
							//yeti
							PlayGameServices.unlockAchievement (GSConfig.ACH_14, true);
						}
						if (charsArr[15]==1) {
							//professor
							PlayGameServices.unlockAchievement (GSConfig.ACH_15, true);
						}
					}
					if (BestDistance>10000) {
						//achivements<-Distance(10km)
						PlayGameServices.unlockAchievement (GSConfig.ACH_16, true);
					}
					
					if(TotalCoins>100000){
						PlayGameServices.unlockAchievement (GSConfig.ACH_17, true);
					}
					if (TotalCoins > 500000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_18, true);
					}
					if (TotalCoins > 700000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_19, true);
					}
					if (TotalCoins > 900000) {
						PlayGameServices.unlockAchievement (GSConfig.ACH_20, true);
					}
				runSaved = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	if (MainMenu.IsFBPopupOpened) {
			return;
		}
		//hitting
		if (Input.GetMouseButtonDown (0)) {
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			// Buttons are told apart by the name of the GameObject the tap ray hits. Scene changes
			// go through Invoke with a short delay, while more-games, achievement and leaderboard
			// calls fire at once.
			if(Physics.Raycast(ray,out hit)){
				if(hit.transform.name=="replay"){
					Invoke("gotoGameSingle",0.5f);
				}
				if(hit.transform.name=="CharSelection"){
					Invoke("gotoCharSelection",0.3f);
				}
				if(hit.transform.name=="home"){
					Invoke("gotoToMenu",0.3f);
				}
				
				if(hit.transform.name=="mg"){
					GameConfigs2015.moreGames();
				}
				
				if(hit.transform.name=="achievs"){
					// A player who is not signed in is sent to sign-in instead and must tap again
					// to see the list.
					if(!PlayGameServices.isSignedIn())
					{
						PlayGameServices.authenticate();
					} else {
						PlayGameServices.showAchievements();
					}
				}
				if(hit.transform.name=="LB"){
					if(!PlayGameServices.isSignedIn())
					{
						PlayGameServices.authenticate();
					} else {
						PlayGameServices.showLeaderboard(GSConfig.LB_1);
					}
				}
				if(hit.transform.name=="fb"){
				
				
				}
				if(hit.transform.name=="missions"){
					// Sets the static missions flag before leaving, so the next managePlayButtons
					// call uses the missions layout.
					missionsScript.missionsEnabled=true;
					Invoke("gotoToMissions",0.3f);
				}
				if(hit.transform.name=="Mode"){
					Invoke("gotoToMode",0.3f);
				}
				
				
			}
			
		}
		// These show 0 until the run has stopped and OnGUI has filled the fields.
		highTxt.text=BestDistance.ToString();
		Coins.text=TotalCoins.ToString();
		Distance.text=TotalDistance.ToString();
		
	}
	
	/// <summary>
	/// Each goto method hides the slider panel if there is one, stores the target scene in
	/// Loading.levelName and opens LoadingScene.
	/// </summary>
	void gotoGameSingle(){
		if (SliderControlHorizontal.mee) {SliderControlHorizontal.mee.HideMe();}
		Loading.levelName="Game_Single";
		Application.LoadLevel("LoadingScene");
	}
	
	void gotoCharSelection(){
		if (SliderControlHorizontal.mee) {SliderControlHorizontal.mee.HideMe();}
		Loading.levelName="characterSelection";
		Application.LoadLevel("LoadingScene");
	}
	
	void gotoToMenu(){
		if (SliderControlHorizontal.mee) {SliderControlHorizontal.mee.HideMe();}
		Loading.levelName="Menu";
		Application.LoadLevel("LoadingScene");
	}
	void gotoToMode(){
		if (SliderControlHorizontal.mee) {SliderControlHorizontal.mee.HideMe();}
		Loading.levelName="selectYourGameMode";
		Application.LoadLevel("LoadingScene");
	}
	
	void gotoToMissions(){
		if (SliderControlHorizontal.mee) {SliderControlHorizontal.mee.HideMe();}
		Loading.levelName="LevelSelection";
		Application.LoadLevel("LoadingScene");
	}
}
