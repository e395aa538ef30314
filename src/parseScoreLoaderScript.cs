using UnityEngine;
using System.Collections.Generic;
using Parse;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using PriroVexGamesSetup;

public class parseScoreLoaderScript : MonoBehaviour
{
	int noOfItems;
	public bool callSlider=false;
	IEnumerable<ParseUser> results;
	int LevelNo;
	public static parseScoreLoaderScript obj;
	public bool visibleList = false;
	static string[] AppFriendsIDAry;
	static List<AppFriends> currentPlayingFriends;
	void Awake ()
	{
		
		obj = this;
	}
	
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (callSlider && visibleList) {
			print ("--------------- creating slider objects------------");
			callSlider=false;
			Invoke ("createSlider", 0);
		}
	}
	
	public static void SetAppFriendsArray ()
	{
		
		#if !NIT_BUILD
		List<string> userIds = new List<string> ();
		userIds.Add (FB.UserId);
		foreach (string fId in MainMenu.AppFriendIds) {
			userIds.Add (fId);
		}
		AppFriendsIDAry = userIds.ToArray ();
		Debug.Log ("jdoe found ParseFB frnds Count=" + AppFriendsIDAry.Length);
		GetPlayersIDWithLevel ();
		#endif
	}
	
	public static List<AppFriends> CurrentPlayingFriends {
		get {
			if (currentPlayingFriends == null) {
				GetPlayersIDWithLevel ();
				Debug.Log ("No Friends are playing this game");
			}
			return currentPlayingFriends;
		}
	}
	
	public static void GetPlayersIDWithLevel ()
	{
		#if !NIT_BUILD
		Debug.Log ("--- Getting Current Level FB Frnds Pos--- ");
		if (AppFriendsIDAry != null && AppFriendsIDAry.Length > 0) {
			ParseQuery<ParseUser> query = ParseUser.Query.WhereContainedIn ("FBUserID", AppFriendsIDAry).WhereExists ("unLockedLevelsCount");
			
			query.FindAsync ().ContinueWith (t => {
				addingAppPlayers (t.Result);
				});
		}
		#endif
	}
	
	#if !NIT_BUILD
	private static Action<Task<IEnumerable<ParseUser>>> dl;

	#endif
	private static void addingAppPlayers (IEnumerable<ParseUser> friends)
	{
		#if !NIT_BUILD
		
		Debug.Log ("friends : " + friends);
		currentPlayingFriends = new List<AppFriends> ();
		AppFriends appFriends;
		int currentUserLevel = ParseUser.CurrentUser.Get<int> ("unLockedLevelsCount");
		if (missionsScript.missionsUnlocked < currentUserLevel) {
			missionsScript.missionsUnlocked = currentUserLevel;
		}
		
		foreach (ParseUser friend in friends) {
			int friendLevel = friend.Get<int> ("unLockedLevelsCount");
			string friendId = friend.Get<string> ("FBUserID");
			if (missionsScript.missionsUnlocked == friendLevel || friendId == FB.UserId) {
			} else {
				appFriends = new AppFriends ();
				appFriends.CurrentLevel = friendLevel;
				appFriends.FBUserID = friendId;
				Debug.Log ("friends : " + friendId + " levels " + friendLevel);
				currentPlayingFriends.Add (appFriends);
				Debug.Log ("Level No : " + friendLevel + " FB User ID : " + friendId);
			}
		}
		appFriends = new AppFriends ();
		appFriends.CurrentLevel = missionsScript.missionsUnlocked;
		appFriends.FBUserID = FB.UserId;
		currentPlayingFriends.Add (appFriends);
		Debug.Log ("Level No : " + currentUserLevel + "FB User id : " + FB.UserId + "missions levels : " + missionsScript.missionsUnlocked);
		#endif
	}
	
	public void getAllScoresFromParse (int missionNo)
	{
		#if !NIT_BUILD
		print ("----- getAllScoresFromParse----missionNo:" + missionNo+"AppFriends="+AppFriendsIDAry);
		SliderControlHorizontal.IsForcedHide = false;
		LevelNo = missionNo;
		ParseQuery<ParseUser> query =null;
		if (FB.IsLoggedIn) {
			print ("Yes logged in To FB");
			
			if (AppFriendsIDAry != null && AppFriendsIDAry.Length > 0) {
				query = ParseUser.Query.WhereExists ("level" + missionNo).WhereContainedIn ("FBUserID", AppFriendsIDAry).OrderByDescending ("level" + missionNo);
			} else {
				return;
			}
		} else {
			print ("Not logged in To FB");
			query = ParseUser.Query.WhereExists ("level" + missionNo).OrderByDescending ("level" + missionNo).Limit (10);
		}
		query.FindAsync ().ContinueWith (t => {
			results = t.Result;
			noOfItems = 0;
			print ("got some result=" + results);
			foreach (ParseUser p in results) {
				int level = p.Get<int> ("level" + missionNo);
				string name = p.Get<string> ("myname");
				string facebookId = null;
				if (FB.IsLoggedIn) {
					facebookId = p.Get<string> ("FBUserID");
				}
				noOfItems++;
				Debug.Log ("no of items : " + noOfItems);
			}
			visibleList = true;
			callSlider = true;
			Debug.Log ("Create slider and visible list : " + callSlider + " : " + visibleList);
		});
		#endif
	}
	
	public void createSlider ()
	{
		print ("---- createSlider-------");
		print ("creating sliderController:::" + noOfItems);
			SliderControlHorizontal slider=GameObject.Find ("LevelSlider").GetComponent<SliderControlHorizontal>();
			slider.totalButtons = noOfItems;
			slider.levelNumber = LevelNo;
			slider.usersList = results;
			slider.createStoredLevels ();
	}
}


public class AppFriends
{
	public int CurrentLevel;
	public string FBUserID;
	public Texture FBProfilePic;
	
	public AppFriends ()
	{
		
	}
}
