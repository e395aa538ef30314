/*
 * Runs the in-race HUD. On load it resets pause and time scale and sets the popups for single
 * player or multiplayer, and OnGUI draws the pause and replay buttons. In single player, when the
 * runner stops, Update shows a keys popup with a five-second countdown. Tapping it spends one
 * stored key to restart the run, and reaching zero loads the TryAgain scene. Key counts live in
 * PlayerPrefs and are copied to Parse when its user object exists.
 */
using UnityEngine;

public class Gui_PlayArea : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently loaded HUD.
	/// </summary>
	public static Gui_PlayArea gui = null;
	
	private SpriteRenderer distance_Patch , coins_Patch;
	private GUITexture pause_Patch;
	public TextMesh coinsTxt , distanceTxt; 
	public int Coins;
	private Transform pauseBg;
	public GameObject LifesPop;
	public GameObject shieldIcon;
	public GameObject boosterIcon;
	public GameObject CDoubleIcon;
	
	public TextMesh keysTxt;
	public TextMesh keysTimeTxt;

	private GUITexture levelFailPopUp;
	public static GUITexture tempStopGame;
	public Camera UICamera;

	public GameObject boosterBar;
	public TextMesh waitText;
	public AudioSource fall;
	public AudioClip GameBgSound, powerUpSound , MissionSound , FruitSound , HitSound , waterSoundFail;
	public Transform target;
	private float timedec ;
	private float runningtime;
	private RaycastHit hit = new RaycastHit();
	private Ray ray = new Ray();
	private int timeDelay = 5; // n sec to lose by timer
	
	public GUIStyle replayStyle;
	public GUIStyle lifeStyle;
	public static bool gamePause;
	public GUIStyle pauseStyle;
	public static int totalLifes;
	public GUIStyle timerStyle;
	public GUIStyle keysTxtStyle;





	void Awake () {
		gamePause = false;
		// Pausing sets timeScale to 0, so this undoes a pause carried over from an earlier scene.
		Time.timeScale = 1;
		gui = this;
		missionsScript.CoinsBefore = 0 ;
		// GameObject.Find skips inactive objects, so pauseScreen must be found while still active
		// and only then hidden.
		pauseBg = GameObject.Find("pauseScreen").transform;
		pauseBg.gameObject.SetActive(false);
		LifesPop.gameObject.SetActive (false);

		if (MenuPage.isSinglePlayer && PopupManager.mee) {
			PopupManager.mee.hideAllPopups ();
		}

		BGSoundManager.Instance.PlayAudioClip(GameBgSound);
		BGSoundManager.Instance.SetVolume(60);
		
		if (shieldIcon) {
			shieldIcon.SetActive(false);
		}
		
		if (boosterIcon) {
			boosterIcon.SetActive(false);
		}
		
		if (CDoubleIcon) {
			CDoubleIcon.SetActive(false);
		}
		// Single player hides the syncing and connection-fail popups. Multiplayer shows the
		// syncing popup over the blur, and the replay button in OnGUI can hide it.
		if(MenuPage.isSinglePlayer){
			PopupManager.mee.synicingplayerPop.SetActive(false);
			PopupManager.mee.connectionFailPop.SetActive (false);
			printMy.printMyResult( "****Krandisable syncingPop");
		}
		else{
			PopupManager.mee.synicingplayerPop.SetActive (true);
			PopupManager.mee.blurBoard.SetActive (true);
			printMy.printMyResult ("this is syncing players 1");
		}
		gameConfigs.mee.runActions (gameConfigs.INGAME_page);
		if (!MenuPage.isSinglePlayer && InitializeParseUser.mee){
			InitializeParseUser.mee.saveUserDataToParse("MultiPlayer","Yes");
		}
	}
	
	
	
	void Update () {
		// While the runner moves, the keys popup stays hidden. The countdown branch needs a
		// stopped runner that was not just restarted, and single player.
		if (PlyerMStright.playerStraight && !PlyerMStright.playerStraight.StopRun) {
			if (LifesPop.activeInHierarchy) {
				LifesPop.SetActive(false );
			}
		} else if (PlyerMStright.playerStraight && !PlyerMStright.playerStraight.justRestarted && MenuPage.isSinglePlayer) {
			LifesPop.SetActive(true );
			timedec -= 0.05f;
			runningtime += Time.deltaTime;
			
			// Example: runningtime 3.4 gives minutes 0, seconds 3 and nTimer 2. At 5.0 seconds
			// nTimer reaches 0 and TryAgain loads.
			int minutes = Mathf.FloorToInt(runningtime / 60F);
			int seconds = Mathf.FloorToInt(runningtime - minutes * 60);
			
			int nTimer = timeDelay - seconds;

			// Read every frame so the shown count follows the stored key count.
			totalLifes = PlayerPrefs.GetInt(GameEnums.Keys);

			if(nTimer <= 0){
				PlyerMStright.gototry = true;
				Application.LoadLevel("TryAgain");
			}
			
			if (Input.GetMouseButtonDown(0)) {
				ray = UICamera.ScreenPointToRay(Input.mousePosition);
				// The ray comes from UICamera, so Lifesbg needs a collider that this camera can
				// hit.
				if (Physics.Raycast(ray, out hit)) {                   
					if (hit.transform.name == "Lifesbg" && !IsInvoking("saveMeFun")) {
						// The half-second delay lets the tap finish before the run restarts; a
						// second tap meanwhile spends no second key.
						Invoke("saveMeFun",0.5f);
					}
				}

			}

			keysTxt.text = totalLifes.ToString();
			keysTimeTxt.text = nTimer.ToString();
		}
	}

	/// <summary>
	/// Delayed tap handler. It spends a key if any is left, hides the popup either way, then stores
	/// the stored count to Parse.
	/// </summary>
	void saveMeFun(){
		validateLifes();
		LifesPop.SetActive(false);
		print ("boosterEnabled " + PlyerMStright.boosterEnabled);
		if (InitializeParseUser.mee){
			InitializeParseUser.mee.saveUserDataToParse(GameEnums.Keys , PlayerPrefs.GetInt(GameEnums.Keys));
		}
	}
	
	void OnGUI () {
		if (!target) {
			target = GameObject.Find("AJ").transform; 
		}
		
		
		// In multiplayer, a replay button appears once the race is no longer Playing. It restores
		// time scale, hides the syncing popup and returns to game-mode selection.
		if (!MenuPage.isSinglePlayer && PlyerMStright.playerStraight && MironoMultiManager.MyGameState != MironoMultiManager.GameState.Playing) {
			if (GUI.Button (new Rect (Screen.width / 2.4f, Screen.height / 1.15f,
			                          Screen.width / 6.0f, Screen.width / 6),"",replayStyle)) {
				Time.timeScale = 1;
				if (PopupManager.mee.synicingplayerPop.activeInHierarchy){
					PopupManager.mee.synicingplayerPop.SetActive (false);
					PopupManager.mee.blurBoard.SetActive (false);
				}
				MironoMultiManager.mee.gotoGameMode ();
			}
		}
		
		// The pause button is skipped during help, after the runner stops, or while a mission
		// popup shows. This check runs only when both HelpController and the player exist.
		if (HelpController.mee && PlyerMStright.playerStraight) {
			if (HelpController.isHelpOn || PlyerMStright.playerStraight.StopRun || missionsScript.missionPopShowing)
				return;
		}
		if (MenuPage.isSinglePlayer) {
			// The size comes from screen width: on a 1080-pixel-wide screen, 1080/10 gives a
			// 108-pixel square.
			if (!gamePause &&
				GUI.Button (new Rect (Screen.width/2.2f, Screen.height*0.01f, 
		                       Screen.width/10, Screen.width/10),"", pauseStyle)) {
				// A timeScale of 0 also freezes the keys countdown, which adds Time.deltaTime.
				Time.timeScale = 0;
				pauseBg.gameObject.SetActive (true);
				gamePause = true;
				BGSoundManager.Instance.StopPlaying();
			}
		}
	}
	
	/// <summary>
	/// Does nothing at zero keys. Otherwise it takes one key from both the static count and
	/// PlayerPrefs, then zeroes runningtime so the next stop starts a fresh five-second count. Only
	/// after that does it restart the run.
	/// </summary>
	void validateLifes(){
		if (totalLifes>0){
			totalLifes --;
			timedec = 0f;
			PlayerPrefs.SetInt(GameEnums.Keys  ,PlayerPrefs.GetInt(GameEnums.Keys)-1);
			runningtime = 0;
			
			PlyerMStright.playerStraight.Restart2();
		}
		
	}
}
