using UnityEngine;
using System.Collections;
using ex2D;
using System.Xml;
using System;
using PriroVexGamesSetup;

public class missionsScript : MonoBehaviour
{
	public static missionsScript mee;
	public static int CoinsBefore;
	public static int missionNumber=1;
	private int[] achievmentsNumber;
	private string[] achievmentsNames;
	public Sprite[] alphabetsImgs;
	public int[] alphabetsIndexes;
	public GameObject[] powerUps_NoMissions;
	public GameObject[] powerUps;
	public static int[] powerUpIndexes;
	public Sprite[] powerUpsImgs;
	public SpriteRenderer powerUpImg;
	public GameObject blankBg;
	public GameObject blankImage;
	public TextMesh countText;
	public exSpriteFont wordTxt;
	public TextMesh powerTxt;
	public exSpriteFont wordTxtBack;
	public TextMesh missionNumberTxt;
	public static int totalLEVELS;
	public bool isLevelSelection;
	public static bool missionPopShowing;
	private XmlNodeList nodeList;
	public string powerList;
	private string powersCount;
	private string collectWords;
	private string[] powerCountArray;
	private string[] powerListArray;
	public string[] collectWordsArray;
	private int _powerIndex = 0 , _countIndex=0;
	public GameObject letterCollectEffect;
	public GameObject missionBg;
	public GameObject nextMissionImg;
	public GameObject nextMissionParticleEffect;
	public int currentCount = 1;
	public static bool missionsEnabled;
	public static int missionsUnlocked;
	#region awake,Init
	void Awake ()
	{
		mee = this;
		InitializeIT ();
		if (missionsUnlocked < 1) {
			missionsUnlocked = 1;
		}
		printMy.printMyResult ("______ start mission "+missionNumber);
		if (!PlayerPrefs.HasKey (GameEnums.missionsUnlocked)) {
				PlayerPrefs.SetInt (GameEnums.missionsUnlocked,missionsUnlocked);
				if (FB.IsLoggedIn) {
						#if !NIT_BUILD
						InitializeParseUser.mee.saveUserDataToParse ("unLockedLevelsCount", missionsUnlocked);
						#endif
				}
		}
	}
	
	public void InitializeIT ()
	{
		if (blankBg != null) {
				blankBg.SetActive (false);
		}
		if (!missionsEnabled) {
			this.gameObject.SetActive (false);
			return;
		}

		if (!isLevelSelection) {
						Invoke ("nextMissionEffectStart", 0.5f);
						animatePowerUp ();
				}
		
		readXml ();
		printMy.printMyResult ("CurrentMission" + missionNumber);
		letterCollectEffect.SetActive (false);
		InvokeRepeating ("updateMissions", 1f, 0.5f);
	}
	#endregion
	#region animations
	void animatePowerUp ()
	{
		missionPopShowing = true;
			float startY = this.gameObject.transform.position.y;
			iTween.MoveTo (this.gameObject, iTween.Hash ("y", -50f, "time", 0, "delay", 0f));
			iTween.ScaleFrom (this.gameObject, iTween.Hash ("x", 1.3, "y", 1.3, "time", 1, "delay", 2.0f));
			iTween.MoveTo (this.gameObject, iTween.Hash ("y", startY - 3, "time", 0.5f, "delay", 0.5f));
			iTween.MoveTo (this.gameObject, iTween.Hash ("y", startY, "time", 0.5, "delay", 2.0f));
		
	}
	
	void updateMissions ()
	{
		if (currentCount < 1) {
			if (Application.loadedLevelName != "LevelSelection") {
				nextMission ();
			}
			return;
		} 
		if (powerUpIndexes [missionNumber - 1] == 5) {
			if (currentCount < collectWordsArray.Length) {
				countText.text = "Collect ";
				if (wordTxtBack != null) {
					wordTxtBack.text = collectWordsArray [missionNumber];
				}
				if (powerTxt != null) {
					powerTxt.text = string.Empty;
				}
			}
			alphabetsIndexes = new int[collectWordsArray[missionNumber].Length];
			for(int i=0;i<collectWordsArray[missionNumber].Length;i++){
				alphabetsIndexes[i]=((int)(collectWordsArray[missionNumber][i]))-65;
			}
		} else {
			countText.text = "Collect ";
			if (wordTxtBack != null) {
				wordTxtBack.text = string.Empty;
			}
			if (powerTxt != null) {
				powerTxt.text = achievmentsNames [powerUpIndexes [missionNumber - 1]] + ": " + currentCount.ToString ();
			}
		}
		missionNumberTxt.text = "Mission " + missionNumber.ToString ();
	}
	#endregion
	#region xml
	//reads the mission xml text and sets it in strings
	//then these strings are assigned to indexes by calling function "insetInTopowerUpIndexes()"
	//then after refreshing finished for string values and once assigned, In the "init()" we get the item count to be collected for this level
	#region read
	public void readXml ()
	{
		
		
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (InitializeParseUser.xmlText);
		nodeList = xmlDoc.SelectNodes ("MissionData/mission");
		
		powerList = nodeList [0] ["powerList"].InnerText;
		powersCount = nodeList [0] ["powersCount"].InnerText;
		collectWords = nodeList [0] ["collectWords"].InnerText;
		printMy.printMyResult ("node" + powerList);
		insetInTopowerUpIndexes ();
		init ();
		totalLEVELS = powerListArray.Length;
	}
	

	void insetInTopowerUpIndexes ()
	{
		powerListArray = powerList.Split (',');
		printMy.printMyResult ("_____powerList " + powerList.Length);
		powerUpIndexes = new int[powerList.Length];
		foreach (string str in powerListArray) {
			powerUpIndexes [_powerIndex] = int.Parse (str);
			_powerIndex++;
		}
		printMy.printMyResult (powerUpIndexes + "-------");
		
		powerCountArray = powersCount.Split (',');
		achievmentsNumber = new int[powersCount.Length];
		foreach (string str in powerCountArray) {
			achievmentsNumber [_countIndex] = int.Parse (str);
			_countIndex++;
		}
		
		collectWordsArray = collectWords.Split (',');
		for (int i = 0; i < collectWordsArray.Length;i++) {
			collectWordsArray[i] = collectWordsArray[i].Trim();
			printMy.printMyResult("Kran word is"+collectWordsArray[i]);
		}
	}
	
	void init ()
	{
		achievmentsNames = new string[]{string.Empty, " Balls", " Fruits", " Umbrellas", " Dice", string.Empty, "Trophies", " Caps", " Stars", " Coins", " Gift Boxes", "Keys"};
		currentCount = achievmentsNumber [missionNumber - 1];
		print("To collect "+currentCount);
	}
	#endregion
	#endregion 
	#region Functions
	public void assignCurrentCount ()
	{
		print("missionNumber"+missionNumber+ " Name "+achievmentsNames[powerUpIndexes[missionNumber-1]]);
		currentCount = achievmentsNumber [missionNumber - 1];
		print("To collect "+currentCount);

	}

	public int getCurrentMissionCount(){
		return achievmentsNumber [missionNumber - 1];
	}

	public void playEffect ()
	{
		letterCollectEffect.SetActive (true);
		StartCoroutine (deactiveObject (letterCollectEffect));
		iTween.ScaleFrom (wordTxt.gameObject, iTween.Hash ("y", 2, "x", 2, "time", 2, "easetype", "linear", "delay", 1));
	}
	
	IEnumerator deactiveObject (GameObject go)
	{
		yield return new WaitForSeconds (3f);
		go.SetActive (false);
	}
	
	public void nextMission ()
	{
		if (LoopTrackCs.looptrackCs != null) {
			starsUpdate ();
		}
		missionsUnlocked=PlayerPrefs.GetInt (GameEnums.missionsUnlocked);
		Debug.Log ("missionsUnlocked "+missionsUnlocked +" missionNumber "+missionNumber);
		if (missionsUnlocked == missionNumber) {
			missionsUnlocked++;
			PlayerPrefs.SetInt (GameEnums.missionsUnlocked,missionsUnlocked);
		}
		// The last mission has no next one: its count is done and missions stop updating.
		if (missionNumber >= totalLEVELS) {
			CancelInvoke ("updateMissions");
			return;
		}

        missionNumber++;
		currentCount = achievmentsNumber [missionNumber - 1];
		LoopTrackCs.looptrackCs.word = string.Empty;

		iTween.ScaleTo (missionBg, iTween.Hash ("y", 0, "time", 0.6f, "easetype", "linear"));
		iTween.ScaleTo (missionBg, iTween.Hash ("y", 0.6f, "time", 0.6f, "delay", 0.4f, "easetype", "linear"));
		
		LoopTrackCs.looptrackCs.word = collectWordsArray [missionNumber - 1];
		LoopTrackCs.looptrackCs.totlaitems = LoopTrackCs.looptrackCs.word.Length;
		print("NextMission word "+LoopTrackCs.looptrackCs.word+"totlaitems"+LoopTrackCs.looptrackCs.totlaitems+ " missionNumber "+missionNumber+" word in array " +collectWordsArray[missionNumber]);
		wordTxt.text = string.Empty;
		LoopTrackCs.looptrackCs.test1 = false;
		LoopTrackCs.looptrackCs.timesMissionObjsShowing = 0;

		nextMissionEffect ();
		nextMissionEffectNew ();
		Invoke ("animatePowerUp", 1.5f);

		PlyerMStright.playerStraight.setPlayerSafePosition ();
		if (Gui_PlayArea.gui.MissionSound != null) {
			#if !NIT_BUILD
			SoundManager.Instance.PlayAudioClip (Gui_PlayArea.gui.MissionSound);
			#endif
		}
		if (FB.IsLoggedIn) {
			#if !NIT_BUILD
			InitializeParseUser.mee.saveUserDataToParse ("unLockedLevelsCount", missionsUnlocked);
			#endif
		}
	}
	
	void starsUpdate ()
	{
		int[] stars = PlayerPrefsX.GetIntArray (GameEnums.missionStars);
		if (LoopTrackCs.looptrackCs.starsToGive > stars [missionNumber - 1]) {
			stars [missionNumber - 1] = LoopTrackCs.looptrackCs.starsToGive;
			print ("starsToGive " + LoopTrackCs.looptrackCs.starsToGive + " for mission " + missionNumber);
			PlayerPrefsX.SetIntArray (GameEnums.missionStars, stars);
		}
		int levelScore = Gui_PlayArea.gui.Coins - CoinsBefore + LoopTrackCs.looptrackCs.starsToGive * 100;
		CoinsBefore = Gui_PlayArea.gui.Coins;
		if (InitializeParseUser.mee != null) {
			#if !NIT_BUILD
			InitializeParseUser.mee.saveUserDataToParse ("level" + missionNumber, levelScore);
			#endif
		}
	}
	
	
	void nextMissionEffectStart ()
	{
		missionPopShowing = true;
		if (blankBg != null) {
			blankBg.SetActive (true);
			iTween.FadeTo (blankImage, iTween.Hash ("a", 1, "time", 0.5f, "delay", 0f));
			iTween.FadeTo (blankImage, iTween.Hash ("a", 0, "time", 0.5f, "delay", 2f, "oncomplete", "restoreGame", "oncompleteTarget", this.gameObject));
				PlyerMStright.playerStraight.storeVelocityAndStop ();
		}
	}

	void nextMissionEffect ()
	{
		missionPopShowing = true;
		if (blankBg != null) {
			blankBg.SetActive (true);
			iTween.FadeTo (blankImage, iTween.Hash ("a", 1, "time", 0f, "delay", 0f));
			iTween.FadeTo (blankImage, iTween.Hash ("a", 0, "time", 0f, "delay", 3.5f, "oncomplete", "restoreGame", "oncompleteTarget", this.gameObject));
				PlyerMStright.playerStraight.storeVelocityAndStop ();              
		}
	}

	void nextMissionEffectNew ()
	{
		if (nextMissionImg != null) {
			nextMissionImg.SetActive (true);
			if (nextMissionParticleEffect != null) {
				nextMissionParticleEffect.SetActive (true);
			}
			Invoke ("removeNextMissEffect", 2f);
		}
	}

	void removeNextMissEffect ()
	{
		nextMissionImg.SetActive (false);
		if (nextMissionParticleEffect != null) {
			nextMissionParticleEffect.SetActive (false);
		}
	}
	
	void restoreGame ()
	{
		PlyerMStright.playerStraight.PlayerVelocity = PlyerMStright.playerStraight.GetStoredVelocity ();
		blankBg.SetActive (false);
		Invoke ("missionPopShowingFALSE", 0.5f);
	}

	void missionPopShowingFALSE ()
	{
		missionPopShowing = false;
	}
	
	public void closeMissionPop (bool _status)
	{
		if (!_status) {
			this.gameObject.transform.localScale = Vector3.one;
		} else {
			this.gameObject.transform.localScale = Vector3.zero;
			
		}
	}
	#endregion
}
