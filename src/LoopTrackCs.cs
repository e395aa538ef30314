/*
 * Runs the endless track: at scene start it spawns the local player and, in multiplayer, every
 * opponent, then each frame moves whichever of two track groups the player has passed to 247 units
 * ahead of the other. Each move also picks the next theme index into the static randomTheme.
 * restOfThemes uses that index to show one theme object per track, and ManagePowerUps uses it to
 * choose a booster spot. A vertical minimap marks progress as distance over destination, with
 * opponent markers placed in LateUpdate. Word missions spawn their first letter in ManagePowerUps,
 * and NewCheck steps through the rest of the word one letter per call.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;

public class LoopTrackCs : MonoBehaviour {
	
	public Transform Player;
	/// <summary>
	/// Set in Awake, which Unity runs before any Start in the scene, so other scripts can reach
	/// this instance from their own Start.
	/// </summary>
	public static LoopTrackCs looptrackCs;
	public ParticleEmitter waterDrops;
	public GameObject allStartThemes;
	private float boosterplacedpos;
	public GameObject Archii;
	public Transform playerPos2, playerStartPos;
	public static GameObject playerObj;
	public static Transform Aj;
	public static int destination;
	public GUITexture miniMapBorder;
	public GUITexture miniMapPlayer;
	
	public Light directionLight; 
	public static Transform MyHeroTransform;
	private bool firstCheckDone ,secondCheckDue,bool3,track3Bool,track4Bool;	
	
	/// <summary>
	/// Holds one set per track. Both themes and boosterPlaces are indexed by randomTheme, so each
	/// needs totalTracks (17) entries to cover every index the picks in Update can yield.
	/// </summary>
	[System.Serializable]
	public class Tracks
	{
		public GameObject[] themes;
		public Transform[] boosterPlaces;

		public GameObject[] AllcoinSets;
		
	}
	public  Tracks track1;
	public  Tracks track2;
	
	
	//measure the distance
	public int characterSpeed=70;
	private float limitToCreatTrack = 40f;
	
	// Local variables
	private int tnum0 = 0;
	private int tnum1 = 1;
	private float trackGroupLength = 247f;
	
	private int buildDistance =100;
	
	private float Speed = 0.5f;
 
	private  bool check1 = true;
	public int[] coinPos;
	public GameObject[] coinSet;
	public GameObject [] TrackGroup2 = new GameObject[2];
	public string ChartoLoad = string.Empty;
	private List<int> usedValues = new List<int>();
	public static bool isStart = true;
	
	
	/// BOOSTER VARIABLES
	public  GameObject booster;
	public  GameObject magnet ;
	int RandomPlace;
	int RandomTrackChangeCount;
	int MinRandomRange;
	int MaxRandomRange=10;
	int TempIncNumb = 0,TempIncNumb2=0;
	
	//Key
	public GameObject Key;
	
	public float PlayerXpos;
	public static int randomTheme;
	/// <summary>
	/// totalTracks caps every theme pick at index totalTracks - 1, which is 16.
	/// </summary>
	int lastRandomTheme =7, totalTracks = 17;
	public bool isSpecialTheme = false;
	int themeTableIndex = 0;
	float playerMiniMapPosition;
	float opponentMiniMapPosition;
	bool canDecrease = false;
   public bool test1 = false;
   public int starsToGive = 0;
   public int timesMissionObjsShowing = 0, collectObjsCountForStars=0;
    #region MINIMAPROTATEVALIABLE
   float xval,xdashval,ydashval,zval;
     #endregion
#region Code to get Themes random()
 /// <summary>
 /// Each table is an order of eight theme indexes walked by themeTableIndex in multiplayer without
 /// AI, so devices with the same currentThemename and jump count show the same sequence.
 /// </summary>
 int[] Themearry0 =   { 5, 4, 5, 6, 3, 1, 0, 2 }; 
 int[] Themearry1 =   { 0, 1, 2, 5, 4, 6, 7, 3 }; 
 int[] Themearry2 =   { 3, 4, 2, 6, 7, 1, 0, 5 }; 
 int[] Themearry3 =  { 2, 3, 6, 5, 4, 7, 0, 1 }; 
 int[] Themearry4 = { 7, 1, 2, 3, 4, 6, 7, 5 }; 
 int[] Themearry5 = { 5, 4, 5, 6, 3, 1, 0, 2 };
#endregion

#region MISSION Variables
/// <summary>
/// Counts down once per ManagePowerUps call; a spawn happens when it reaches zero, after which it
/// is refilled to 2, or to 4 past mission 30.
/// </summary>
int powerupDelayCount = 2;
#endregion

 public string word;
 public int num;
 public char letter;
 public char A;
 string str;
 public int totlaitems;
 GameObject letterToShow;
  public GameObject[] alphabets;
  public int i;
  public string st;
  public int LetterCount;
 /// <summary>
 /// Index of the next letter of word to show; it is -1 until the first word mission sets it to 0.
 /// </summary>
 public int j = -1;
public SpriteRenderer dummyLetter;
	Collider dumCollider;
	/// <summary>
	/// Reads the mute flag stored as the text "true" or "false", with a missing key read as
	/// "false", and publishes this instance through looptrackCs.
	/// </summary>
	void Awake()
	{
        mute.isMuted = bool.Parse(PlayerPrefs.GetString(GameEnums.isMuted,"false"));
		looptrackCs = this;
	}
	
	void Start(){
		// destination is the distance that fills the whole minimap height; Update divides progress
		// by it.
		destination = 840;
	
	
	miniMapBorder  = GameObject.Find("miniMapBorder").guiTexture;
	 // buttoncalculations leaves ydashval = 480 / width and zval = 480 / height of the texture's
	 // inset, so the rect below scales the art by Screen.width / 480 and keeps its aspect. For
	 // example, a 40x200 inset on a 960-pixel-wide screen becomes 80x400, and the border also
	 // gains 8% of the screen width (76.8) in height.
	 buttoncalculations(miniMapBorder.gameObject.guiTexture.pixelInset.width,miniMapBorder.gameObject.guiTexture.pixelInset.height,480f,1280f);
	
	miniMapBorder.pixelInset  = new Rect(0, 0,(Screen.width/ydashval),(Screen.width/zval) + ((Screen.width)*0.08f) );
	miniMapPlayer  = GameObject.Find("miniMapPlayer").guiTexture;
	 // Recomputed because ydashval and zval are shared fields overwritten on every call; the
	 // opponent markers created below reuse the values left by this call.
	 buttoncalculations(miniMapPlayer.gameObject.guiTexture.pixelInset.width,miniMapPlayer.gameObject.guiTexture.pixelInset.height,480f,1280f);
	
	miniMapPlayer.pixelInset  = new Rect(0,0,(Screen.width/ydashval)  ,(Screen.width/zval) );
	printMy.printMyResult("this is LoopTrack");
	
	playerPos2 = GameObject.Find("PlayerPos2").transform; 
	playerStartPos = GameObject.Find("PlayerStartPos").transform;
		coinPos = new int[] {10,  0, -10};
		ChartoLoad = characterSelTween.charSelected;
		// A missing selection falls back to the "Player1" resource, so Resources.Load below always
		// gets a prefab name.
		if(ChartoLoad == null || ChartoLoad == string.Empty)
		{
			ChartoLoad = "Player1";
			printMy.printMyResult("mirono ChartoLoad is null "+ChartoLoad);
		}
		 
		//---------Here add the code for multiplayer ---selectedPlyerCharacter------
		if(MenuPage.isSinglePlayer==false)
		{
			MonoBehaviour.print("balutm MyParticipannt ID="+GPGMultiplayer.getCurrentPlayerParticipantId());
			
			// Each participant's prefab is loaded by its character name. The entry matching the
			// local participant ID becomes the controllable player at currentIndex 0, and every
			// other entry becomes an opponent offset 22 units in x. The dictionary must contain
			// the local ID, because Player is taken from playerObj right after the loop.
			foreach(string plid in MironoMultiManager.mee.allPlayersCharNamesDict.Keys)
			{
				string charname = MironoMultiManager.mee.allPlayersCharNamesDict[plid];
				Debug.Log("balatm creating players=  "+charname);	
				if(plid== GPGMultiplayer.getCurrentPlayerParticipantId())
				{
					playerObj=Instantiate(Resources.Load(charname)) as GameObject;
					playerObj.GetComponent<PlyerMStright>().enabled=true;
					playerObj.GetComponent<Opponent>().enabled=false;
					playerObj.GetComponent<PlyerMStright>().currentIndex=0;
					playerObj.transform.position=playerStartPos.position;         
					MironoMultiManager.mee.allPlayersDict[plid] = playerObj.GetComponent<PlyerMStright>();
					MyHeroTransform = MironoMultiManager.mee.allPlayersDict[plid].transform;
				}
				else
				{
					GameObject oppPlayer=Instantiate(Resources.Load(charname)) as GameObject;
					// Without AI, the remote copy is driven by its Opponent component at
					// currentIndex 2; with AI, it is driven by AIPlayerController at currentIndex
					// 1. Both get a "Point" GUITexture as their minimap marker, sized like the
					// player marker.
					if(!GameConfigs2015.isAIActivated)
					{
					oppPlayer.GetComponent<PlyerMStright>().enabled=false;
					oppPlayer.GetComponent<Opponent>().enabled=true;
					oppPlayer.GetComponent<Opponent>().currentIndex=2;
					oppPlayer.transform.position= new Vector3(playerStartPos.transform.position.x + 22,playerStartPos.position.y,playerStartPos.position.z);
					MironoMultiManager.mee.allPlayersDict[plid] = oppPlayer.GetComponent<Opponent>();
						MironoMultiManager.mee.allPlayersDict[plid].mytt=Instantiate(Resources.Load("Point")) as GameObject;
						MironoMultiManager.mee.allPlayersDict[plid].mytt.guiTexture.pixelInset =new Rect(0,0,(Screen.width/ydashval),(Screen.width/zval) );
						printMy.printMyResult("jalteria inetialised opponent miniMap");
					}
					else
					{
						oppPlayer.GetComponent<AIPlayerController>().currentIndex=1;
						oppPlayer.transform.position= new Vector3(playerStartPos.transform.position.x + 22,playerStartPos.position.y,playerStartPos.position.z);
						MironoMultiManager.mee.allPlayersDict[plid] = oppPlayer.GetComponent<AIPlayerController>();
						MironoMultiManager.mee.allPlayersDict[plid].mytt=Instantiate(Resources.Load("Point")) as GameObject;
						MironoMultiManager.mee.allPlayersDict[plid].mytt.guiTexture.pixelInset =new Rect(0,0,(Screen.width/ydashval),(Screen.width/zval) );
						printMy.printMyResult("jalteria inetialised opponent miniMap");
					}	
				}
				
			}
		}
		else
		{
			playerObj=Instantiate(Resources.Load(ChartoLoad)) as GameObject;
			playerObj.GetComponent<PlyerMStright>().enabled=true;
			 playerObj.GetComponent<Opponent>().enabled=false;
			// isStart is static and is set false further down, so only the first load in a run
			// uses playerStartPos; later reloads start at playerPos2.
			if( isStart==true){
				playerObj.transform.position = playerStartPos.position; 
			}
			else{    
				playerObj.transform.position = playerPos2.position;          
			}
		}

		
		Player = playerObj.transform;

		// Instantiate adds a "(Clone)" suffix to the name; after this the object is named exactly
		// "Player".
		Player.gameObject.name="Player";
		
		Aj = GameObject.Find("AJ").transform;
		printMy.printMyResult("Player"+Aj);
		
		bool3=true;
		// After these steps the stored flag is "false", so it never reads "true" once this method
		// has finished.
		if (!PlayerPrefs.HasKey (GameEnums.IsAppStart)) {
			PlayerPrefs.SetString(GameEnums.IsAppStart, "true");
		}
		isStart = false;
		
		if(PlayerPrefs.GetString(GameEnums.IsAppStart)=="true"){
			PlayerPrefs.SetString(GameEnums.IsAppStart, "false");
		} 	
		
		// Integer Random.Range excludes its maximum, so this yields 3 or 4.
		RandomTrackChangeCount=UnityEngine.Random.Range(3,5);
		if(MenuPage.isSinglePlayer==true)
		{
			// Single player starts on theme 0, 1 or 2; multiplayer keeps whatever value the static
			// field already holds.
			randomTheme = UnityEngine.Random.Range(0,3);
		}
		
		 
		
		// Both tracks begin on the same starting theme.
		restOfThemes(track2.themes); 
		restOfThemes(track1.themes);   	
		themeTableIndex ++;                       
		
		directionLight = GameObject.Find("Directional light").GetComponent<Light>();	
		
        MironoMultiManager.mee.tellToAll("oppchar_"+characterSelTween.charSelected);
        MironoMultiManager.mee.tellToAll("oppchar_"+characterSelTween.charSelected);
		printMy.printMyResult("jalteria have given replay 5");
		Debug.Log("balatm Iam ingame and told to all my nameis="+characterSelTween.charSelected);
		MironoMultiManager.mee.allPagesStart();
		
	}
	
	
	
	/// <summary>
	/// Draws from [min, max) and draws again while the result is already in usedValues.
	/// </summary>
	int RandNoRepeat(int min,int max)
	{      
		int returnInteger = Random.Range(min,max);
		
		while( usedValues.Contains( returnInteger ) )
		{
			returnInteger = Random.Range(min,max);
		}
		return returnInteger;
	}

	
	
	/// <summary>
	/// Entries are cast to the controller type that Start creates for the current mode; entries of
	/// another type, and any without a marker, are skipped. Each marker's y is distance over
	/// destination: startPoint 5 and z 2000 give round(5 + 200) = 205, so y = 205 / 840, about 0.24
	/// in viewport units. The shared distanceTraveled2 ends up holding the last opponent's value.
	/// </summary>
	void forLoopCheckforOpponents()//called in LateUpdate();
	{ 
		foreach(string pid in MironoMultiManager.mee.allPlayersDict.Keys)
		{			
			BasePlayerForMulti bp;
			if(GameConfigs2015.isAIActivated)
			{
				bp = MironoMultiManager.mee.allPlayersDict[pid] as AIPlayerController;			
			}
		 	else
			{
				bp = MironoMultiManager.mee.allPlayersDict[pid] as Opponent;
			}
			if(bp!=null&&bp.mytt)
			{
				Transform mytt = (bp.mytt.guiTexture).transform;
				SmoothFollowCs.mee.distanceTraveled2 = Mathf.RoundToInt(SmoothFollowCs.mee.startPoint + (bp.gameObject.transform.position.z/10)); 
				opponentMiniMapPosition = (SmoothFollowCs.mee.distanceTraveled2  * miniMapBorder.pixelInset.height)/destination;
				mytt.position =new Vector3(0.01f,opponentMiniMapPosition/miniMapBorder.pixelInset.height,3); 
			}
		}	
	}
	
	
	
	/// <summary>
	/// Runs after every Update, so the markers use the positions opponents reached this frame; it
	/// stops once the game reaches the ranking page.
	/// </summary>
	void LateUpdate()
	{
		if(!MenuPage.isSinglePlayer && MironoMultiManager.MyGameState!= MironoMultiManager.GameState.InRankingPage)
		{
			forLoopCheckforOpponents();
		} 
	}
	void Update()
	{
		// PlayerXpos trails the player by limitToCreatTrack (40). With group tnum0 at z 0, the
		// first check fires when the player reaches z 40 and puts tnum1 at 247. The second check
		// fires at z 287 and puts tnum0 at 494.
		PlayerXpos = Player.transform.position.z - limitToCreatTrack;
			
		
		opponentMiniMapPosition = (SmoothFollowCs.mee.distanceTraveled2  * miniMapBorder.pixelInset.height)/destination;
						
		// Multiplying by the border height and then dividing by it cancels, so the marker's
		// viewport y is just distanceTraveled / destination; for example, 420 gives 0.5 and 840
		// reaches the top.
		playerMiniMapPosition = (SmoothFollowCs.distanceTraveled  * miniMapBorder.pixelInset.height)/destination;
		
		miniMapPlayer.transform.position =new Vector3(0.01f,playerMiniMapPosition/miniMapBorder.pixelInset.height,0); 
		
		if(firstCheckDone == false)
		{	
				// When the player, offset back by limitToCreatTrack, passes the start of group
				// tnum0, group tnum1 is moved one trackGroupLength ahead of it; firstCheckDone and
				// secondCheckDue then hand control to the second check, so each group is moved only
				// once per pass.
				if(PlayerXpos >= TrackGroup2[tnum0].transform.position.z)
				{
					
					TrackGroup2[tnum1].transform.position = new Vector3(TrackGroup2[tnum0].transform.position.x, 
					                                            TrackGroup2[tnum0].transform.position.y,
					                                            TrackGroup2[tnum0].transform.position.z  + trackGroupLength);
					
					
					
					
					firstCheckDone = true;
					secondCheckDue = true;
				
					// In single player, each first-check jump raises velocity by 0.25 and
					// animation speed by 0.005 while velocity is under 80, so the run speeds up
					// with distance.
					if((PlyerMStright.playerStraight != null) && MenuPage.isSinglePlayer==true){
						if(PlyerMStright.playerStraight.PlayerVelocity < 80f)
						{
							PlyerMStright.playerStraight.PlayerVelocity += 0.25f;
							PlyerMStright.playerStraight.anim.speed +=0.005f;
						}
					}	
					TempIncNumb ++;
					
					if(MenuPage.isSinglePlayer==true)
					{
						printMy.printMyResult("Its SinglePlayer");
						// A special theme freezes randomTheme, so restOfThemes below shows the
						// current theme again.
						if(isSpecialTheme==false)
						{
							printMy.printMyResult("Lanlelix theme BEFORE Randomize "+randomTheme);
							// An odd theme triggers a fresh random pick; an even one just steps up
							// by one. The result is written to lastRandomTheme so the same value is
							// bumped past next time.
							if(randomTheme % 2 != 0)
							{
								randomTheme = UnityEngine.Random.Range(MinRandomRange,MaxRandomRange);
								printMy.printMyResult("Lanlelix while RANDOMISING "+randomTheme);
								// A roll equal to the previous pick is pushed up by one; a roll,
								// or a pushed-up roll, past the last index is pulled back by two,
								// e.g. 17 becomes 15 when totalTracks is 17.
								if(randomTheme == lastRandomTheme)
								{
									randomTheme ++;
								}
								if(randomTheme > totalTracks - 1)
								{
									randomTheme -=2;
								}
								lastRandomTheme = randomTheme;
							}
							else
							{
								MonoBehaviour.print("dont RANDOM IT is "+randomTheme);
								// The last index steps back by four instead of up past the
								// theme array.
								if(randomTheme < totalTracks - 1)
								{
									randomTheme ++;
								}
								else
								{
									randomTheme -=4;
								}
							}
						}
						printMy.printMyResult("Lanlelix theme AFTER Randomize "+randomTheme);
					}
					else
					{
						printMy.printMyResult("It is MultiPlayer dont randomize themes");
						// AI matches draw again from the same range, without the check against the
						// previous pick.
						if(GameConfigs2015.isAIActivated)
						{
							randomTheme = UnityEngine.Random.Range(MinRandomRange,MaxRandomRange);
							if(randomTheme > totalTracks - 1)
							{
								randomTheme -=2;
							}
						}
						else
						{
							// themeTableIndex wraps at 8 because each Themearry table holds eight
							// entries; Start has already moved it to 1, so the first jump reads
							// index 1.
							if(themeTableIndex>=8)
							{     
								themeTableIndex =0;
							}
							printMy.printMyResult("mirono you my current theme  : "+MironoMultiManager.currentThemename);

							// A theme name other than "1" to "5" leaves randomTheme unchanged,
							// though themeTableIndex still advances.
							if(MironoMultiManager.currentThemename=="1"){
								randomTheme = Themearry1[themeTableIndex];
							}
							else if(MironoMultiManager.currentThemename=="2"){
								randomTheme = Themearry2[themeTableIndex];
							}
							else if(MironoMultiManager.currentThemename=="3"){
								randomTheme = Themearry3[themeTableIndex];
							}
							else if(MironoMultiManager.currentThemename=="4"){   
								randomTheme = Themearry4[themeTableIndex];
							}	
							else if(MironoMultiManager.currentThemename=="5"){
								randomTheme = Themearry5[themeTableIndex];
							}
							
							themeTableIndex ++;
						}
					}
					
					// Once PlayerXpos exceeds 2000, the upper bound becomes 18, so draws span 0 to
					// 17 because Range's integer maximum is exclusive. The MaxRandomRange <
					// totalTracks test stops the assignment from repeating.
					if(PlayerXpos > 2000f)
					{
						printMy.printMyResult("-------- NOw increase MaxTracks"+SmoothFollowCs.distanceTraveled);
						if(MaxRandomRange < totalTracks){
							MaxRandomRange = 18;
						}
					}
					
					printMy.printMyResult(randomTheme+"randomTheme....After");
					restOfThemes(track2.themes); 
					// The start-only scenery is hidden once the first group is moved, and later
					// calls leave it off.
					if(allStartThemes){
						allStartThemes.SetActive(false);	
					}
					
					TempIncNumb = 0;
					
				}
						
		}
		if(secondCheckDue == true)
		{		
			
			
			// Mirror of the first check: once the player passes group tnum1, group tnum0 jumps
			// ahead of it, so the two groups alternate forever with a fixed spacing of
			// trackGroupLength (247 units).
			if(PlayerXpos >= TrackGroup2[ tnum1 ].transform.position.z)
			{
				
				TrackGroup2[tnum0].transform.position = new Vector3(TrackGroup2[tnum1].transform.position.x, 
				                                            TrackGroup2[tnum1].transform.position.y,
				                                            TrackGroup2[tnum1].transform.position.z + trackGroupLength);
					
				
				printMy.printMyResult("TrackGroup2[tnum0] Rotation After"+TrackGroup2[tnum0].transform.rotation);
				secondCheckDue = false;
				firstCheckDone = false;
				
				TempIncNumb2++;
				TempIncNumb2 = 0;
				
                // Power-ups are placed only in single player and only on this second check, so at
                // most one placement happens per full cycle of both groups.
                if(MenuPage.isSinglePlayer==true){
                    ManagePowerUps();
                }
			
				
					// track1.themes take the theme picked at the first check only now, one jump
					// after track2.themes did.
					restOfThemes(track1.themes); 
				 
			}
		} 

		
		
		if(MenuPage.isSinglePlayer == false)
		{
			// In multiplayer, the local player's arrow is switched on every frame while
			// PlyerMStright.playerStraight exists.
			if(PlyerMStright.playerStraight!=null)
			{
				PlyerMStright.playerStraight.playerArrow.SetActive(true);
			}
		}
		else
		{
		}
		
	}

    /// <summary>
    /// Decides whether this call places a power-up, a letter or a no-missions pickup at the current
    /// theme's booster spot. Below mission 10 every call places one. From 10 to 30 every second
    /// call does: the counter goes 2 → 1 and returns, then reaches 0, places and refills to 2.
    /// Above 30 the refill is 4, so after the first refill every fourth call places one.
    /// </summary>
    void ManagePowerUps()
    {
        if (randomTheme > totalTracks - 1)
        {
            return;
        }

		// Without missions, a random entry of powerUps_NoMissions is moved on every second call,
		// and star tracking is skipped.
		if (missionsScript.missionsEnabled == false) 
		{
			powerupDelayCount--;
			if(powerupDelayCount<=0)
			{
				missionsScript.mee.powerUps_NoMissions[Random.Range(0,missionsScript.mee.powerUps_NoMissions.Length)].transform.position = track2.boosterPlaces[randomTheme].position;
				powerupDelayCount = 2;
			}
			return;
		}
        powerupDelayCount--;

        if (missionsScript.missionNumber >= 10 && missionsScript.missionNumber <= 30)
        {
			print("powerupDelayCount" + powerupDelayCount);
			if(powerupDelayCount==0)
			{
                powerupDelayCount = 2;
			}
			else
			{
				return;
			}
        }
        else if(missionsScript.missionNumber > 30)
        {
			if(powerupDelayCount==0)
			{	
                powerupDelayCount = 4;
			}
			else
			{
				return;
			}

        }
        else
        {
            powerupDelayCount = 2;
        }

		print("powerupDelayCount... ToCheck" + powerupDelayCount);
        print("currentMission is " + missionsScript.powerUpIndexes[missionsScript.missionNumber - 1]);

        // powerUpIndexes holds one entry per mission, read at missionNumber - 1. The value 5
        // selects the word branch; any other value is the index of the power-up object to move.
        if (missionsScript.powerUpIndexes[missionsScript.missionNumber - 1] != 5)
        {
            collectObjsCountForStars = missionsScript.mee.getCurrentMissionCount();
            missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber - 1]].transform.position = track2.boosterPlaces[randomTheme].position;
        }
        else
        {

			word =  missionsScript.mee.collectWordsArray [ missionsScript.missionNumber];
			
			printMy.printMyResult("_____ str "+str);
			
			collectObjsCountForStars = word.Length;
			
			// test1 lets the word setup run only once: totlaitems and j start the word there, and
			// later calls only respawn the letter at index j.
			if(test1==false)
			{
				totlaitems = word.Length;
				j=0;
				test1 = true;
			}
				
		
			// Letters map to prefabs by their offset from 'A' (code 65): 'A' uses alphabets[0] and
			// 'C' uses alphabets[2], so the word must be upper-case A to Z within the array.
			letterToShow = Instantiate(alphabets[word[j]-65],track2.boosterPlaces[randomTheme].position,transform.rotation) as GameObject;

        }
	
		printMy.printMyResult("______ collectObjsCountForStars "+collectObjsCountForStars);
        //Star Stuff
        starsCalculations();
    }

    /// <summary>
    /// Counts mission spawns and grades them against the number needed. With
    /// collectObjsCountForStars at 5, spawns 1 to 5 give 3 stars, 6 to 8 give 2, and 9 or more give
    /// 1.
    /// </summary>
    void starsCalculations()
    {
        timesMissionObjsShowing++;
        print("timesMissionObjsShowing " + timesMissionObjsShowing + " collectObjsCountForStars " + collectObjsCountForStars);
        if (timesMissionObjsShowing <= collectObjsCountForStars)
        {
            starsToGive = 3;
        }
        else if (timesMissionObjsShowing > (collectObjsCountForStars + 3))
        {
            starsToGive = 1;
        }
        else if (timesMissionObjsShowing > collectObjsCountForStars)
        {
            starsToGive = 2;
        }
    }

    #region MiniMap adjustMent

   
    void xfun(float buttonwidth,float buttonheight)
    {
        xval=(buttonwidth/buttonheight);
    }

    void xdashfun(float buttonwidth,float pageres,float minscreen)
    {
        xdashval=(buttonwidth * minscreen)/pageres;
    }

    void ydashfun(float minscreen,float xdashval)
    {
        ydashval=minscreen/xdashval;
    }

    void zfun()
    {
        zval=(xval*ydashval);
    }

    /// <summary>
    /// The steps must run in this order because each one reads the field the previous one wrote.
    /// Together they reduce to ydashval = pageres / buttonwidth and zval = pageres / buttonheight,
    /// whatever minscreen is.
    /// </summary>
    void buttoncalculations(float buttonwidth,float buttonheight,float pageres,float minscreen)
    {
        xfun(buttonwidth,buttonheight);
        xdashfun(buttonwidth,pageres,minscreen);
        ydashfun(minscreen,xdashval);
        zfun();
    }
    #endregion
	//used to change the personnel themes(Sahara,Desert,Snow)
	void restOfThemes(GameObject [] themes)
	{
		printMy.printMyResult("change theme to"+randomTheme);
            for (int i = 0; i < themes.Length; i++)
            {
                if (themes[i].activeInHierarchy == true)
                {
                    themes[i].SetActive(false);
                }
                
            }
            print("Activate randomTheme " + randomTheme + "  now In " + themes[randomTheme].gameObject.name);
			themes[randomTheme].SetActive(true); 

	}		
	
	void DisableAlltrcks() 
	{
		
	}

    #region letter 
	/// <summary>
	/// Each call appends the letter at j to str before advancing, animates the current letter away
	/// and spawns the next one at Vector3.one. For "CAT", successive calls build "C", "CA" and
	/// "CAT"; the third call also clears str, resets j to 0 and starts the next mission. When
	/// totlaitems is already 0, the call does nothing.
	/// </summary>
	void CheckNumbers()
	{
		if(totlaitems>0)
		{
			
			
			j++;
			totlaitems --;
			
			str += word[j-1].ToString();	
			 
			StartCoroutine(destroyLetter());
			
			if(totlaitems != 0)
			{                                                                                                                                                                        
				
				
				print("word to create"+(word[j]-65));
				
				
				letterToShow = Instantiate(alphabets[word[j]-65],Vector3.one,Quaternion.identity) as GameObject;
			 
			}
			if(totlaitems <= 0)
			{
				str = string.Empty;
				print("mission over");
				print("start new  mission");
				LetterCount++;
				j = 0;
				missionsScript.mee.nextMission();
			}

		}//totlaitems
	}


	
	/// <summary>
	/// Copies the collected letter's sprite and position onto the reusable dummyLetter, which moves
	/// toward local x 3.5 under the camera while shrinking to nothing over 2 seconds. Reading
	/// letterToShow after Destroy still works, because Unity removes the object only after the
	/// current Update loop.
	/// </summary>
	IEnumerator destroyLetter()
	{          
		
		print("letterToShow "+letterToShow);
		dummyLetter.sprite = letterToShow.GetComponent<SpriteRenderer>().sprite;
		dummyLetter.transform.position = letterToShow.transform.position;
		
		Destroy(letterToShow);
		
		dummyLetter.transform.parent = Camera.main.transform;
		
		iTween.MoveTo(dummyLetter.gameObject,iTween.Hash("x",3.5f,"y",letterToShow.transform.localPosition.y + 9,"time",2,"isLocal",true));
		iTween.ScaleTo(dummyLetter.gameObject,iTween.Hash("x",0,"y",0,"z",0,"time",2));
		yield return new WaitForSeconds(0.5f);
		// The word text updates 0.5 seconds into the flight, showing str as it stands at that
		// moment.
		missionsScript.mee.wordTxt.text=str;
		yield return new WaitForSeconds(2);
		// After the flight, the dummy returns to scale 2.5, waits at Vector3.one and is detached,
		// ready for the next letter.
		iTween.ScaleTo(dummyLetter.gameObject,iTween.Hash("x",2.5f,"y",2.5f,"z",2.5f,"time",0)); 
		dummyLetter.transform.position=Vector3.one;
		dummyLetter.transform.parent = null;
		
	}
	
	
	/// <summary>
	/// Public entry for advancing the word mission; it only forwards to CheckNumbers.
	/// </summary>
	public void NewCheck()
	{
		CheckNumbers();
		
		
	}
	#endregion
}
