/*
 * Drives the character selection menu: it shows the MainChars entry at the static index, keeps
 * per-character lock flags and the coin balance in PlayerPrefs, and turns mouse presses into
 * button hits (by raycast and object name) or swipes. Each release moves index by at most one,
 * tweens the outgoing and incoming characters through ChangeChars, and refreshes the price, name
 * and play-or-buy sprite. A hit on the play-or-buy button goes through charsCoinsChecker, which
 * either buys the character or, for a playable one, calls checkMsgs after 0.3 s to load a
 * single-player scene or start multiplayer matchmaking.
 */
using UnityEngine;
using Prime31;
public class characterSelTween : MonoBehaviourGUI
{
	public float FadeTime = 0.5f;
	/// <summary>
	/// Highest valid index into MainChars rather than a count; Awake replaces the inspector value
	/// with MainChars.Length - 1.
	/// </summary>
	public int TOTAL = 10;
	bool _isGameInProgress;
	public static int index;
	public Transform[] place;
	public Material[] levels;
	public float speed;
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	GUITexture[] allChildren;
	float screenWidth;
	float screenHight;
	public GUITexture home;
	public GUITexture bggg;
	public GameObject playOrBuy;
	public Sprite playTexture;
	public Sprite buyTexture;
	public GameObject[] MainChars;
	public int[] priceArray;
	public string[] charNamesArray;
	public TextMesh prices;
	public TextMesh charNames;
	public TextMesh TotalCoins;
	float scalingObj = 1.5f;
	public static characterSelTween mee;
	public GameObject prevButton;
	public GameObject nextButton;
	public GameObject notEnoughCoins;
	public GameObject charUnlockedPop;
	public TextMesh charUnlockedTxt;
	public AudioClip MenuBGClip;
	public AudioClip swipeCharSound;
	/// <summary>
	/// One flag per character, 1 playable and 0 locked, saved under GameEnums.charsLockStatus;
	/// entry 0 is set to 1 after loading and again in UnLockAll.
	/// </summary>
	int[] charLockList;
	public GameObject bigCamera;
	RaycastHit hit = new RaycastHit();
	public GameObject nxtButton;
	public GameObject CharGroup;
	int clickCount = 0;
	static string gameToLoad;
	Ray ray = new Ray ();
	public Camera rayTargetCam;
	public GameObject totalCoinsPatch;
	int oldVal = 0;
	bool isMoving;
	public GameObject pointToPlace;
	public GameObject pointToPlaceLeft;
	public GameObject pointToPlaceRight;
	float increase = 1f;
	int totallevels = 5;
	float minScaleVal = 0.5f;
	public GameObject dummyBg;
	/// <summary>
	/// Rebuilt in Update from index as a one-based name, so index 2 gives "Player3"; checkMsgs
	/// sends it to the other players.
	/// </summary>
	public static string charSelected = string.Empty;
	public GameObject charLoader;
	public static string realCharSelected=string.Empty;
	public GameObject[] allElements;
	/// <summary>
	/// Raised by 0.3 before each use in animateAllButtons, so the first element waits 0.6 s, the
	/// next 0.9 s.
	/// </summary>
	float _delay=0.3f;
	public static bool iamOponent;
	bool goToGameCharact = true;
	void Awake()
	{
		BGSoundManager.Instance.PlayAudioClip(MenuBGClip);
		TOTAL = MainChars.Length - 1;
		realCharSelected = string.Empty;
		if(PopupManager.mee)
			PopupManager.mee.hideAllPopups();
		mee = this;
		index = 0;
		speed = 5;
		playOrBuy.GetComponent<SpriteRenderer>().sprite = buyTexture;
		print ("totalChars" + (TOTAL + 1));
		// Reads TOTAL + 1 stored flags with 0 (locked) as the fallback, then makes the first
		// character playable.
		charLockList = PlayerPrefsX.GetIntArray (GameEnums.charsLockStatus, 0, TOTAL + 1);
		charLockList [0] = 1;//1 is playable and   0 is Locked
		// Order matters: manageCharData writes the price, and checkCharacterLocks then replaces it
		// with "Select" when the character is already playable.
		manageCharData ();
		animateAllButtons ();
		checkCharacterLocks (index);
		TotalCoins.text = string.Empty + PlayerPrefs.GetInt(GameEnums.Coins).ToString();
		home.pixelInset = new Rect (0, 0, Screen.width / 10, Screen.width / 10);
		if (MenuPage.isSinglePlayer)
		{
			gameToLoad = "Game_Single";
		}
		else
		{
			gameToLoad ="Game";
		}
		MironoMultiManager.mee.allPagesStart ();
		if (MironoMultiManager.fromInvitation)
		{
			playOrBuy.SetActive(false);
			PopupManager.mee.joiningRoom.SetActive(true);
			PopupManager.mee.blurBoard.SetActive(true);
		}
		PopupManager.mee.waitingPop.SetActive(false);
		PopupManager.mee.waitingPopClose.SetActive(false);
		AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jc.CallStatic("GPLUS","false");
		prevButton.SetActive(false);
		iTween.FadeTo (dummyBg, iTween.Hash ("a", 0));
		// Time 0 hides both popups at once so later FadeTo calls can bring them in.
		iTween.FadeTo (notEnoughCoins, iTween.Hash ("a", 0,"time",0));
		iTween.FadeTo (charUnlockedPop, iTween.Hash ("a", 0,"time",0));
	}
	void UnLockAll(int _val)
	{
		for (int i = 0; i <TOTAL +1; i++)
		{
			charLockList [i] = _val;
		}
		charLockList[0] = 1;
		PlayerPrefsX.SetIntArray (GameEnums.charsLockStatus, charLockList);
	}
	void Update () {
		// While the blur board is active, swipes are ignored and charSelected is not refreshed.
		if(!PopupManager.mee.blurBoard.activeInHierarchy)
		{
			Swipe ();
			charSelected = "Player" + (index + 1);
		}
	}
	public void checkCharacterLocks(int checkLock) {
		print ("status " + index);
		// The result depends on the field index; the checkLock argument is not read.
		if (charLockList [index] == 1) {
			playOrBuy.GetComponent<SpriteRenderer>().sprite = playTexture;
			print ("can proceed with this char " + index);
			prices.text = "Select";
		}
		else {
			playOrBuy.GetComponent<SpriteRenderer>().sprite = buyTexture;
			prices.text = priceArray [index].ToString ();
			
		}
	}
	public void Swipe()
	{
		if (Input.GetMouseButtonDown (0))
		{
			// The press point is not recorded while the waiting-room close button is up, so
			// firstPressPos stays zero from the last release and no drag swipe is measured.
			if(!PopupManager.mee.waitingPopClose.activeInHierarchy)
				firstPressPos =new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			ray = rayTargetCam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit))
			{
				// Named buttons react only while the waiting close button is hidden; waitingClose
				// is checked outside this guard so the player can still leave the room.
				if(!PopupManager.mee.waitingPopClose.activeInHierarchy)
				{
					print("chars"+PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars));
					
					if(hit.transform.name == "backBbtn")
					{
						MironoMultiManager.mee.gotoGameMode();
					}
					if(hit.transform.name == "playOrBuys")
					{
						charsCoinsChecker();
					}
					if (hit.transform.name == "home")
					{
						Invoke("goBack",0.3f);
						
					}
					print(index + " hit.transform.name " + hit.transform.name);
					// Cleared on every press; nextBtn and prevBtn then set fixed vectors that pass
					// the release tests, so (-5, 5) steps forward and (5, 5) steps back just like
					// a drag.
					currentSwipe = Vector2.zero;
					if (hit.transform.name == "nextBtn")
					{
						currentSwipe = new Vector2 (-5, 5);
					}
					if (hit.transform.name == "prevBtn")
					{
						currentSwipe = new Vector2 (5, 5);
					}
					if (hit.transform.name == "StoreButton")
					{
						Invoke ("gotoStore", 0.3f);
					}
				}
				if (hit.transform.name == "waitingClose")
				{
					print("leaveRoom");
					PopupManager.mee.waitingPop.SetActive(false);
					PopupManager.mee.waitingPopClose.SetActive(false);
					GPGMultiplayer.leaveRoom();
				}
			}
			MovementControl(Input.mousePosition);
			print ("Index is " + index+" charSelected"+charSelected);
		}
		if (Input.GetMouseButtonUp (0)) {
			print ("Mouse YPos" + Input.mousePosition.y + "Limit" + Screen.height / 8);
			secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			// Without a button's fake swipe, the drag from this scene's press point is the swipe.
			if (currentSwipe == Vector2.zero && firstPressPos != Vector2.zero)
				currentSwipe = (secondPressPos - firstPressPos).normalized;
			print ("currentSwipe" + currentSwipe);
			// Left means x below 0 and y above -0.5; a drag from (500, 300) to (200, 310)
			// normalizes to about (-0.9994, 0.033), so index grows by one, capped at TOTAL.
			if (currentSwipe.x <  0 && currentSwipe.y > -0.5f) {
				print("swipe left");
				if(index<TOTAL)
					index++;
				ChangeChars("left");
			}
			if (currentSwipe.x > 0 && currentSwipe.y > -0.5f) {
				Debug.Log ("right swipe");
				if(index>0)
					index--;
				ChangeChars("right");
			}
			print (index + " : index");
			// Neighbours are reset to full scale, and each arrow button shows only when a
			// character exists on that side.
			if (index > 0)
			{
				MainChars [index - 1].transform.localScale = new Vector3 (1, 1, 1);
				prevButton.SetActive (true);
			} 
			else {
				prevButton.SetActive (false);
			}
			if (index < TOTAL)
			{
				MainChars [index + 1].transform.localScale = new Vector3 (1, 1, 1);
				nextButton.SetActive (true);
			} 
			else {
				nextButton.SetActive (false);
			}
			
			MainChars [index].transform.localScale = new Vector3 (1, 1, 1);
			manageCharData();
			checkCharacterLocks(index);
			// Cleared so the next release with no fresh press measures no drag; isMoving stays
			// true for one second until moveCompleted clears it.
			currentSwipe = Vector2.zero;
			firstPressPos = Vector2.zero;
			isMoving = true;
			Invoke ("moveCompleted", 1f);
		}
		
	}
	/// <summary>
	/// After a purchase the sprite stays buyTexture until the following mouse release calls
	/// checkCharacterLocks, so the buying click does not start the game; a later click does.
	/// </summary>
	void charsCoinsChecker() {
		print("char " + index + " got selected " + charLockList[index]);
		print(PlayerPrefs.GetInt(GameEnums.Coins) + " priceArray[index] " + priceArray[index]);
		// A playable character costs nothing here even when the balance is below its price; only
		// the play check at the end applies.
		if (PlayerPrefs.GetInt(GameEnums.Coins) < priceArray[index])
		{
			if(charLockList[index]==0)
			{
				iTween.FadeTo(notEnoughCoins,iTween.Hash("a",1,"time",0.5f));
				iTween.FadeTo(notEnoughCoins,iTween.Hash("a",0,"delay",2));
			}
		}
		else
		{
			if(charLockList[index]==0)
			{
				PlayerPrefs.SetInt(GameEnums.Coins,(PlayerPrefs.GetInt(GameEnums.Coins) - priceArray[index]));
				print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+priceArray[index]);
				charLockList[index]=1;
				PlayerPrefsX.SetIntArray(GameEnums.charsLockStatus, charLockList);
				// Counts the shown balance down to the new one; with 500 shown and a price of 200,
				// tweenOnUpdateCallBack writes values from 500 to 300 over one second.
				oldVal = int.Parse(TotalCoins.text);
				iTween.ValueTo(gameObject,iTween.Hash("from",oldVal,"to",PlayerPrefs.GetInt(GameEnums.Coins),"time",1,"onupdatetarget",gameObject,"onupdate","tweenOnUpdateCallBack","easetype",iTween.EaseType.easeOutQuad));
				charUnlockedTxt.text = charNamesArray[index] + " Unlocked";
				iTween.FadeTo(charUnlockedPop,iTween.Hash("a",1,"time",0.5f));
				iTween.FadeTo(charUnlockedTxt.gameObject,iTween.Hash("a",1,"delay",0));
				iTween.FadeTo(charUnlockedPop,iTween.Hash("a",0,"delay",1));
				iTween.FadeTo(charUnlockedTxt.gameObject,iTween.Hash("a",0,"delay",1));
			}
		}
		print (playOrBuy.GetComponent<SpriteRenderer>().sprite);
		if (playOrBuy.GetComponent<SpriteRenderer>().sprite != buyTexture)
		{
			Invoke("checkMsgs",0.3f);
			print("balam check message on play");
		}
	}
	void tweenOnUpdateCallBack(int newValue)
	{
		oldVal = newValue;
		TotalCoins.text = oldVal.ToString ();
	}
	void stopTween(){
		iTween.ScaleTo(totalCoinsPatch,iTween.Hash("x",0.2,"y",0.2,"time",0));
		if (totalCoinsPatch) {
			iTween.Stop();
		}
	}
	void moveCompleted()
	{
		isMoving = false;
	}
	/// <summary>
	/// "left" follows an index increase: the character at index - 1 turns away, shrinks and slides
	/// to the left point, snapping back to full scale after 2 s, while the new one grows from
	/// minScaleVal into the centre after 0.5 s; "right" mirrors this with index + 1, so that
	/// neighbour must exist.
	/// </summary>
	void ChangeChars(string direction)
	{
		if (direction == "left")
		{
			// Cancels tweens still running on this character from an earlier swipe so the new ones
			// start from a settled state.
			iTween.Stop(MainChars[index-1]);
			iTween.RotateTo(MainChars[index-1],iTween.Hash("y",170,"time",2));	
			iTween.ScaleTo(MainChars[index-1],iTween.Hash("x",minScaleVal,"y",minScaleVal,"z",minScaleVal,"time",2));
			iTween.ScaleTo(MainChars[index-1],iTween.Hash("x",1,"y",1,"z",1,"time",0,"delay",2));
			iTween.MoveTo(MainChars[index-1],iTween.Hash("x",pointToPlaceLeft.transform.position.x,"time",2));
			iTween.RotateTo(MainChars[index],iTween.Hash("y",0,"time",1,"delay",0.5f));
			iTween.ScaleTo(MainChars[index],iTween.Hash("x",minScaleVal,"y",minScaleVal,"z",1f,"time",0));
			iTween.ScaleTo(MainChars[index],iTween.Hash("x",1f,"y",1f,"z",1f,"time",1,"delay",0.5f));
			iTween.MoveTo(MainChars[index],iTween.Hash("x",pointToPlace.transform.position.x,"time",1,"delay",0.5f));
			
			Debug.Log("Move Left");
		}
		else
		{
			iTween.Stop(MainChars[index+1]);
			iTween.RotateTo(MainChars[index+1],iTween.Hash("y",-170,"time",2));
			iTween.RotateTo(MainChars[index+1],iTween.Hash("y",0 ,"delay",1));
			iTween.ScaleTo(MainChars[index+1],iTween.Hash("x",minScaleVal,"y",minScaleVal,"z",minScaleVal,"time",2));
			iTween.ScaleTo(MainChars[index+1],iTween.Hash("x",1f,"y",1f,"z",1f,"delay",1));
			iTween.MoveTo(MainChars[index+1],iTween.Hash("x",pointToPlaceRight.transform.position.x,"time",2));
			iTween.RotateTo(MainChars[index] ,iTween.Hash("y",0,"time",2,"delay",0.5f));
			iTween.MoveTo(MainChars[index],iTween.Hash("x",pointToPlace.transform.position.x,"time",2,"delay",0.5f));	
		}
		// Both directions flash dummyBg: in over 0.2 s, then out over 0.5 s after a 0.5 s delay.
		iTween.FadeTo (dummyBg, iTween.Hash ("a", 1, "time", 0.2f));
		iTween.FadeTo (dummyBg, iTween.Hash ("a", 0, "time",0.5f, "delay", 0.5f));
		SoundManager.Instance.PlayAudioClip (swipeCharSound);
	}
	
	void goBack()
	{
		Application.LoadLevel("selectYourGameMode");
	}
	
	void gotoStore()
	{
		charLoader.SetActive (true);
		if(PopupManager.mee)
			PopupManager.mee.showLoadingAnim();
		Application.LoadLevelAsync("StorePage");
		
	}
	void manageCharData()
	{
		
		prices.text =priceArray[index].ToString();
		charNames.text = charNamesArray [index];
	}
	
	void deactiveAll(GameObject[] gos)
	{
		foreach (GameObject go in gos) {
			go.SetActive (false);
			
		}
	}
	void checkMsgs()
	{
		// Multiplayer dispatches on MultiSetup.multiplayerMode; single player marks the state
		// Playing and loads gameToLoad behind the loading animation.
		if (!MenuPage.isSinglePlayer) {
			if (MultiSetup.multiplayerMode == "runWithFriends") {
				PopupManager.mee.showLoadAnimBlur ();
				GPGMultiplayer.showPlayerSelector (1, 4, 1);
			} else if (MultiSetup.multiplayerMode == "quickRun") {		
				PopupManager.mee.waitingPop.SetActive (true);
				PopupManager.mee.waitingPopClose.SetActive (true);
				PopupManager.mee.blurBoard.SetActive (true);
				// Quick match waits for two players and shows the waiting popup, whose close
				// button Swipe turns into leaving the room.
				MironoMultiManager.requiredPlayerstoStart = 2;
				GPGMultiplayer.startQuickMatch (1, 1, 0L, 1);	//auto match
				
			} 
			else if(MultiSetup.multiplayerMode == "invitations") {
				// The name goes out as "oppchar_" plus charSelected, such as "oppchar_Player1" for
				// index 0, and is sent again one second later by sendagain.
				realCharSelected = charSelected;
				print("balatm telling to sender charSelected="+charSelected);
				MironoMultiManager.mee.tellToAll("oppchar_"+charSelected);
				Invoke("sendagain",1);
				print("jalteria have given replay 6");
				Debug.Log("balatm told my char name="+charSelected);
				// With a participant id the own character is registered under it; without one the
				// player is sent back to the game mode page.
				if(GPGMultiplayer.getCurrentPlayerParticipantId()!=null)
				{
					if (MironoMultiManager.requiredPlayerstoStart > 2) {
						PopupManager.mee.waitingPop.SetActive (true);
						PopupManager.mee.waitingPopClose.SetActive (true);
						PopupManager.mee.blurBoard.SetActive (true);
						print("jalteria this is invitations synking 1");
					}
					MironoMultiManager.mee.addCharNames(GPGMultiplayer.getCurrentPlayerParticipantId(),charSelected);
					print("jalteria test is 4");
		
					print("jalteria this is invitations synking 2");
				}else
				{
					Debug.Log ("balatm u not joined properly urID="+GPGMultiplayer.getCurrentPlayerParticipantId());
					MironoMultiManager.mee.gotoGameMode();
					print("jalteria this is invitations synking 3");
				}
			}
		}
		else{
			MironoMultiManager.MyGameState = MironoMultiManager.GameState.Playing;
			print("balam this is single player");
			charLoader.SetActive (true);
			if(PopupManager.mee)
				PopupManager.mee.showLoadingAnim();
			Application.LoadLevelAsync(gameToLoad);
		}
	}
	public void sendagain()
	{
		MironoMultiManager.mee.tellToAll("oppchar_"+charSelected);
		print("balatm telling to sender charSelected="+charSelected);
	}
	void MovementControl(Vector2 position) {
	}	
	void animateAllButtons()
	{
		foreach(GameObject go in allElements)
		{
			// The first missing element ends the loop, so the elements after it are not animated.
			if(!go)
				return ;
			_delay+=0.3f;
			iTween.ScaleFrom(go,iTween.Hash("x",0,"y",0,"z",0,"time",1,"delay",_delay));
		}
	}
}
