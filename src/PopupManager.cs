/*
 * Owns the multiplayer overlays: the loading spinner, blur board, waiting, joining, syncing,
 * connection-failed, countdown and rematch popups. Start publishes the instance as mee, sizes the
 * GUITextures from the screen width, marks them DontDestroyOnLoad so they survive scene loads, and
 * hides them all. Other scripts drive it through public methods such as showLoadAnimBlur and
 * hideAllPopups. Update handles clicks on the rematch and waiting-close buttons. The countdown
 * chains iTween completions through ShakeComplete and ShakeCompleteOne, and once it ends every
 * player in MironoMultiManager.allPlayersDict starts running.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {
	
	public static int LastSceneIndex = 0;
		
	public GameObject rematchPrefab;
	GUITexture rematchBox;
	public GUITexture rematchPopYes , rematchPopNo;
	public GUIText playerName;
	public GUIText rematchTxt;
	
	public GameObject joiningRoom;
	public GameObject blurBoard;
	public GameObject timerPop;
	
	public GameObject synicingplayerPop;
	public GameObject connectionFailPop;
	
	public GameObject loadingscreen;
	public GameObject waitingPop;
	public GameObject waitingPopClose;
	
	public GameObject wheelTexture;
	Rect wheelPosition;
	Vector2 wheelCenter;
	float angle = 10;
	public static PopupManager mee;
	
	RaycastHit		hit;
	Ray				ray;

	public Texture2D[] timerTexts;
	int timerTextIndex;
	int fadesDone;
	bool needAnim;
	void Start () {
		// mee is null until this Start runs, and it must be set before hideAllPopups at the end of
		// Start, which calls through it.
		mee = this;
		// For a screen 1280 pixels wide, this gives a popup of about 753 by 284 pixels.
		timerPop.guiTexture.pixelInset = new Rect (0, 0, (float)Screen.width / 1.7f, (float)Screen.width / 4.5f);
		joiningRoom.guiTexture.pixelInset = new Rect (0, 0, (float)Screen.width / 1.7f, (float)Screen.width / 4.5f);
		
		// GameObject.Find only finds active objects, so each popup looked up by name must be
		// active in the scene when Start runs.
		rematchPrefab = GameObject.Find ("rematchPrefab").gameObject;
		
		rematchBox = GameObject.Find ("rematchBox").guiTexture;
		// The computed sizes are read back from the static guiControl.ydashval and zval, so each
		// buttoncalculations call must come right before the pixelInset that uses it.
		guiControl.buttoncalculations (rematchBox.gameObject.guiTexture.pixelInset.width, rematchBox.gameObject.guiTexture.pixelInset.height, 480f, 1280f);
		rematchBox.pixelInset = new Rect (0, 0, (float)Screen.width / guiControl.ydashval, (float)Screen.width / guiControl.zval);
		
		
		rematchPopYes = GameObject.Find ("rematchPopYes").guiTexture;
		guiControl.buttoncalculations (rematchPopYes.gameObject.guiTexture.pixelInset.width, rematchPopYes.gameObject.guiTexture.pixelInset.height, 480f, 1280f);
		rematchPopYes.pixelInset = new Rect (0, 0, (float)Screen.width / guiControl.ydashval, (float)Screen.width / guiControl.zval);
		
		
		rematchPopNo = GameObject.Find ("rematchPopNo").guiTexture;
		guiControl.buttoncalculations (rematchPopNo.gameObject.guiTexture.pixelInset.width, rematchPopNo.gameObject.guiTexture.pixelInset.height, 480f, 1280f);
		rematchPopNo.pixelInset = new Rect (0, 0, (float)Screen.width / guiControl.ydashval, (float)Screen.width / guiControl.zval);
		
		
		guiControl.buttoncalculations(waitingPopClose.gameObject.guiTexture.pixelInset.width, waitingPopClose.gameObject.guiTexture.pixelInset.height,480f,1280f);
		waitingPopClose.guiTexture.pixelInset = new Rect (0, 0, (float)Screen.width / guiControl.ydashval, (float)Screen.width / guiControl.zval);
		
		waitingPop.guiTexture.pixelInset = new Rect (0, 0, (float)Screen.width / 1.7f, (float)Screen.width / 4.5f);
		
		wheelCenter = new Vector2( wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f );
		
		
		// These objects persist across scene loads, so later scenes reach the same popups through
		// mee.
		DontDestroyOnLoad (gameObject);
		DontDestroyOnLoad (synicingplayerPop);
		DontDestroyOnLoad (connectionFailPop);
		DontDestroyOnLoad (loadingscreen);
		DontDestroyOnLoad (waitingPop);
		DontDestroyOnLoad (waitingPopClose);
		DontDestroyOnLoad (timerPop);
		DontDestroyOnLoad (rematchPrefab);
		DontDestroyOnLoad (joiningRoom);
		DontDestroyOnLoad (blurBoard);
		
		synicingplayerPop.guiTexture.pixelInset = new Rect (0, 0, (float)Screen.width / 1.5f, (float)Screen.width / 4);
		connectionFailPop.guiTexture.pixelInset = new Rect (0, 0, (float)Screen.width / 1.5f, (float)Screen.width / 4);
		
		
		
		hideAllPopups();
	}
	void OnEnable()
	{
		Debug.Log("popupManager Start");
	}
	
	
	public void ErrorYouLeft(bool errors)
	{
		// Everything is hidden first, then only the connection-failed popup and the blur board are
		// shown again; nothing happens while the ranking page is showing.
		if(errors == true && MironoMultiManager.MyGameState !=MironoMultiManager.GameState.InRankingPage)
		{
			mee.hideAllPopups();
			mee.endLoadingAnim(); 
			connectionFailPop.SetActive(true);
			blurBoard.SetActive(true);
			MironoMultiManager.mee.gotoGameMode();
			synicingplayerPop.SetActive(false);
		}
	}
	
	public void ErrorSomeBodyLef(string participantId)
	{
		Debug.Log("balatm somebody  left=="+participantId); // here we wont stop game, we just loose that character only
	}
	
	void OnGUI()
	{
		// Rotates 3 degrees per OnGUI call, and OnGUI can run more than once per frame.
		if (needAnim == true)
		{
			loadingscreen.transform.Rotate (0, 0, 3);
			
		}
	}
	
	public void showLoadingAnim()
	{
		loadingscreen.SetActive(true);
		needAnim = true;
		
		blurBoard.SetActive(true);
	}

	/// <summary>
	/// Resets the counters, shows the first texture, and queues four fade-ins with delays of 0, 1,
	/// 2 and 3 seconds, each of which ends in ShakeComplete.
	/// </summary>
	public void run123AnimNowFun ()
	{
		timerTextIndex = 0;
		fadesDone = 0;
		timerPop.guiTexture.texture = timerTexts[0];
			timerPop.SetActive (true);
				iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",0,"easetype","easeincubic","onComplete","ShakeComplete","onCompleteTarget",gameObject));
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",1,"easetype","easeincubic","onComplete","ShakeComplete","onCompleteTarget",gameObject));
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",2,"easetype","easeincubic","onComplete","ShakeComplete","onCompleteTarget",gameObject));
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",1,"time",0.5,"delay",3,"easetype","easeincubic","onComplete","ShakeComplete","onCompleteTarget",gameObject));
	}
	void ShakeComplete ()
	{
		// Each fade-in is followed by a 0.2 s fade-out that advances the countdown in
		// ShakeCompleteOne.
		iTween.FadeTo(timerPop.gameObject,iTween.Hash("alpha",0,"time",0.2,"delay",0,"onComplete","ShakeCompleteOne","onCompleteTarget",gameObject));
	}
	void ShakeCompleteOne ()
	{
		// Completions one to three show timerTexts[1] to [3], and the fourth leaves the last
		// texture in place, so timerTexts needs at least four entries.
		if(timerTextIndex < 3)
		{
			print ("numb : "+timerTextIndex);
			timerTextIndex++;
			
			timerPop.guiTexture.texture = timerTexts[timerTextIndex];
		}
		fadesDone++;
		
		print ("balatm 123 is done...?"+fadesDone);
		// The fourth completion (fadesDone = 4) ends the countdown and lets every player run.
		if(fadesDone > 3)
		{
			print ("balatm 123 is done..IS AI?? "+GameConfigs2015.isAIActivated);
			foreach (string participantId in MironoMultiManager.mee.allPlayersDict.Keys)
			{
				MironoMultiManager.mee.allPlayersDict[participantId].StopRun = false;
				MironoMultiManager.mee.allPlayersDict[participantId].runAnimation();
			}
		}
	}
	public	void endLoadingAnim()
	{
		// Clearing needAnim stops the rotation in OnGUI; the spinner and blur board are hidden
		// together.
		needAnim = false;
		loadingscreen.SetActive(false);
		blurBoard.SetActive(false);
	}
	
	
	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// GUITexture buttons are tested against screen rectangles before the raycast, because
			// they have no colliders for the raycast to hit.
			loadonclick(Input.mousePosition); 
			ray	= Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				
				if(hit.transform.name == "waitingClose")
				{
					
					
					hideAllPopups();
					GPGMultiplayer.leaveRoom();
					print ("jalteria leave roon2");
					
				}
			}
			
		}
	}
	
	void loadonclick(Vector2 position)
	{
		// Input.mousePosition and GetScreenRect both use screen pixels from the bottom-left, and a
		// button counts only while it is active.
		if (rematchPopYes.GetScreenRect().Contains(position) && rematchPopYes.gameObject.activeInHierarchy == true)
		{
			print("balatmfi Yes button");
			// Yes clears the last race's players and results and tells the peers to clear theirs,
			// so players register again for the rematch.
			MironoMultiManager.mee.restartSameMatchClick();
			print("this is syncing players Now 3");
			// The local player is held in place; the countdown started next clears StopRun for
			// every player in allPlayersDict when it ends.
			PlyerMStright.playerStraight.StopRun = true;
			
			mee.run123AnimNowFun ();
			rematchPrefab.gameObject.SetActive(false);
		}
		if (rematchPopNo.GetScreenRect().Contains(position) && rematchPopNo.gameObject.activeInHierarchy == true)
		{
			print("balatmfi rematch No button");
			GPGMultiplayer.leaveRoom();
			rematchPrefab.gameObject.SetActive(false);
		}
		if (waitingPopClose.guiTexture.GetScreenRect().Contains(position) && waitingPopClose.activeInHierarchy == true)
		{
			print ("jalteria leave roon1");
			
			hideAllPopups();
			MironoMultiManager.mee.gotoGameMode();
			
			GPGMultiplayer.leaveRoom();
			print ("jalteria leave roon2");
		}
		
	}
	
	/// <summary>
	/// Also goes through showLoadingAnim, so the spinner's rotation flag is set as well.
	/// </summary>
	public void showLoadAnimBlur()
	{
		loadingscreen.SetActive(true);
		
		blurBoard.SetActive(true);
		mee.showLoadingAnim ();
	}
	
	/// <summary>
	/// endLoadingAnim runs last so the spinner stops rotating along with the popups being hidden.
	/// </summary>
	public void hideAllPopups()
	{
		
		synicingplayerPop.SetActive(false);
		connectionFailPop.SetActive(false);
		loadingscreen.SetActive(false);
		waitingPop.SetActive(false);
		waitingPopClose.SetActive(false);
		joiningRoom.SetActive(false);
		blurBoard.SetActive(false);
		rematchPrefab.SetActive(false);
		
		mee.endLoadingAnim (); //stop anim
	}
}
