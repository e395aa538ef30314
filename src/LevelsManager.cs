/*
 * Builds the level-selection map: one tile per level, each tile's lock and star state taken from
 * PlayerPrefs, markers for app friends, and the camera moved to the last unlocked level. Awake
 * sets up the scene and schedules CREATELEVELS one second later. CREATELEVELS runs checkLocks,
 * checkStars and createLevels in that order, because the tiles read the arrays the first two fill
 * and moveToCurrentLevel reads totalUnlocks.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsManager : MonoBehaviour {

	public GameObject missionPopup;

	public int totalLevels;

	public static LevelsManager mee;

	public GameObject[] PopupStarObjs;
	private List<AppFriends>ShowAppFriends;
	public GameObject FriendPrefab;
	public GameObject fbButton;
	List<int> DisplayedLevels;

	public GameObject mainCAM;

	void Awake () {
	
		mee=this;
		BGSoundManager.Instance.StopPlaying();	//STOP THE MANINMENU AUDIO
		missionsScript.missionsEnabled=true;
		audio.mute=mute.isMuted;
		DisplayedLevels=new List<int>();

		Invoke("CREATELEVELS",1);
		// The popup starts at zero scale, which LevelScript treats as closed.
		iTween.ScaleTo(missionPopup,iTween.Hash("x",0,"y",0,"z",0,"time",0));
		if(PopupManager.mee){
			PopupManager.mee.hideAllPopups();
		}
		MenuPage.isSinglePlayer=true;

		characterSelTween.charSelected = "Player1";

		gameConfigs.mee.runActions (gameConfigs.MENU_page);
	}

	void SetAppFriendLevels()
	{

		ShowAppFriends = parseScoreLoaderScript.CurrentPlayingFriends;
		
		// At most one friend icon goes on each level, so a later friend on a level already shown
		// is skipped. CurrentLevel is 1-based, so level 3 goes on levelsArray[2].
		for(int i = 0;i<ShowAppFriends.Count;i++)
		{

			Debug.Log("friend Id : "+ShowAppFriends[i].FBUserID);


			if(MainMenu.AppFriendIds.Contains(ShowAppFriends[i].FBUserID) || ShowAppFriends[i].FBUserID == FB.UserId)
			{

				ShowAppFriends[i].FBProfilePic = MainMenu.Instance.GetProfilePic(ShowAppFriends[i].FBUserID);

				if(DisplayedLevels.Contains(ShowAppFriends[i].CurrentLevel)) 
				{

					continue;

				}
				
				DisplayedLevels.Add(ShowAppFriends[i].CurrentLevel);
 
				GameObject friendIcon = Instantiate(FriendPrefab) as GameObject;
				
				friendIcon.transform.parent = levelsArray[ShowAppFriends[i].CurrentLevel-1].transform;
				
				friendIcon.transform.localPosition = new Vector3(0.45f, 0.4f, -0.4f);
				
				friendIcon.transform.localRotation = Quaternion.Euler(new Vector3(20f, 0f, 90f));
				

				// Without a cached picture, the icon keeps its prefab texture and the picture is
				// requested.
				if(ShowAppFriends[i].FBProfilePic != null)
				{
				
					friendIcon.renderer.material.mainTexture = ShowAppFriends[i].FBProfilePic;
					
				}else{

					MainMenu.Instance.AddProfilePic(ShowAppFriends[i].FBUserID);
				}
			}else{

				Debug.Log("Not a friend");
			}
		}

	}

	public int[] stars;

	public LevelScript[] levelsArray;

	public int[] levelsLocks;
	int totalUnlocks;

	public GameObject levelTile;

	public float deff=1.7f;

	public GameObject container;
	void CREATELEVELS(){

		totalLevels=missionsScript.totalLEVELS;

		levelsArray=new LevelScript[totalLevels];

		checkLocks ();
		checkStars ();
		createLevels (totalLevels);
		// Tiles sit at z = 2i+2, so the limit at totalLevels*2 lines up with the last tile; 20
		// levels put it at 40 and Toplimit at 35.
		RTCameraController.mee.limitObj.transform.position = new Vector3(0f,0f,mee.totalLevels*2);
		RTCameraController.mee.Toplimit = RTCameraController.mee.limitObj.transform.position.z-5;

		if(FB.IsLoggedIn)
			SetAppFriendLevels();

		moveToCurrentLevel ();
	}

	void moveToCurrentLevel (){


		Vector3 pos =mainCAM.transform.position;

		// Shifts the camera by the last unlocked tile's z minus 2. With 3 unlocked, tile index 2
		// sits at z 6, so the camera moves 4 forward.
		mainCAM.transform.position = pos +new Vector3(0f,0f,levelsArray[totalUnlocks-1].transform.position.z-2);

	}

	void checkStars(){
		Debug.Log ("total levels : "+totalLevels);

		stars =new int[totalLevels];

		if(!PlayerPrefs.HasKey(GameEnums.missionStars)){
			PlayerPrefsX.SetIntArray(GameEnums.missionStars,stars);
		}else{
			
			int[] oldStars=PlayerPrefsX.GetIntArray(GameEnums.missionStars);

			// When levels have been added, the stored stars are copied and padded with zeros: 10
			// stored and 12 levels gives two new zero entries. A stored array that is not shorter
			// is left as it is.
			if(stars.Length>oldStars.Length)
			{
				for(int i=0;i<stars.Length;i++)
				{
					
					if(i<oldStars.Length){
						stars[i]=oldStars[i];
						
					}else{
						
						stars[i]=0;
					}
					
				}
				PlayerPrefsX.SetIntArray(GameEnums.missionStars,stars);
			}

		}


		// Only the first totalLevels stored entries are used.
		int[] savedStars=PlayerPrefsX.GetIntArray(GameEnums.missionStars);
		
		for(int i=0;i<totalLevels;i++){

			stars[i]=savedStars[i];

		}

	}

	void checkLocks(){
	
		levelsLocks=new int[totalLevels];

		// No default is given, so nothing stored means zero levels unlocked.
		totalUnlocks=PlayerPrefs.GetInt(GameEnums.missionsUnlocked);
		print ("levelsLocks for "+levelsLocks);
		print ("totalUnlocks "+levelsLocks.Length);

		for(int i=0;i<totalLevels;i++)
		{

			levelsLocks[i]=1;
		}
		// The first totalUnlocks levels are unlocked, so 20 levels with 3 unlocked gives 0, 0, 0
		// followed by seventeen 1s.
		for(int i=0;i<totalUnlocks;i++)
		{
			
			levelsLocks[i]=0;
		}

	}

	float[] posArray=new float[]{0.0f,0.6f,-0.6f};
	void createLevels(int count){


		for(int i=0;i<count;i++)
		{
			// Each tile gets a random sideways offset from posArray.
			int j=UnityEngine.Random.Range(0,3);

			GameObject go=Instantiate(levelTile,new Vector3(posArray[j],0f,2*i+2),Quaternion.identity)as GameObject;
			go.transform.parent = container.transform;
			go.GetComponent<LevelScript>()._Text.text=""+(i+1);
			levelsArray[i]=go.GetComponent<LevelScript>();
			levelsArray[i].isLocked=levelsLocks[i];
			levelsArray[i].starsToShow=stars[i];
		}

	}
}
