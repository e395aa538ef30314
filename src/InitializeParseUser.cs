/*
 * Signs the device's player into Parse, keeps their progress in step between PlayerPrefs and the
 * Parse user, and loads the level XML. Start builds or reads the stored credentials, runs sign-up
 * then login, and raises a flag when done. Update then merges the unlock and key counts and
 * uploads the referrer, push tag and location. saveUserDataToParse is the shared write path: it
 * pushes a field to Parse and mirrors it in PlayerPrefs. LinkFacebookUser ties the Parse account
 * to the Facebook login, and getMyXML fills the static xmlText from the network or a bundled
 * asset.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System;
using Facebook;


public class InitializeParseUser :MonoBehaviour {

	public const string AMAZON_URL="https://s3-us-west-2.amazonaws.com/runrun3d2/RunRun2LevelData.xml";

	public ParseUser user;
	/// <summary>
	/// The instance that last ran Start, so other scripts can reach it.
	/// </summary>
	public static InitializeParseUser mee;

	[HideInInspector]
	public string userId;
	
	/// <summary>
	/// Set in the login continuation, then read and cleared in Update.
	/// </summary>
	bool SetParseDataToLocal=false;
	/// <summary>
	/// Scratch target for the int parse in saveUserDataToParse.
	/// </summary>
	int outValue;

	/// <summary>
	/// Level XML text shared with other scripts; it stays null until getMyXML finishes.
	/// </summary>
	public static string xmlText;

	static Action<Task> ck;

	void Start () {
		mee = this;

		// Seeds the unlocked mission count from local storage before the server is consulted; it
		// is one level when nothing is stored.
		missionsScript.missionsUnlocked=PlayerPrefs.GetInt ("unLockedLevelsCount",1);
		


		userId = PlayerPrefs.GetString("userID", string.Empty);
		
		if (userId.Length == 0)
		{
			userId = SystemInfo.deviceUniqueIdentifier;
			// The stored id is "T" plus the device identifier, cut to 15 characters, with a fixed
			// suffix appended.
			string tmpName = String.Concat( "T", userId).Substring(0,15);
			PlayerPrefs.SetString("userID", tmpName+"outherdata");
			// A new account gets a random password; one made before keeps its id as password.
			PlayerPrefs.SetString("userPass", Guid.NewGuid().ToString());
		}
		
		// Read back, so new and returning players both use the stored, suffixed id rather than the
		// raw device identifier.
		userId = PlayerPrefs.GetString ("userID");
		string password = PlayerPrefs.GetString ("userPass", userId);
		
		user = new ParseUser()
		{
			Username = userId,
			Password = password
		};
		
		// Sign-up is tried on every launch, and login runs in its continuation whatever the
		// sign-up outcome, so an existing account still logs in.
		user.SignUpAsync().ContinueWith(t =>
		                                {
			ParseUser.LogInAsync(userId,password).ContinueWith(tt=>
			                                                 {
				// A user without a display name gets the login id as one.
				if(!ParseUser.CurrentUser.ContainsKey("myname"))
				{
					ParseUser.CurrentUser["myname"]=userId;
				}
				SetParseDataToLocal=true;
				ParseUser.CurrentUser.SaveAsync();
			});

		});

		// Runs right after the async calls start, so the printed user may not yet reflect this
		// login.
		print ("Initialized ParseUser User="+ParseUser.CurrentUser);
		
		StartCoroutine (getMyXML ());
	}




	public void getOldUser() {
		ParseUser OldUser = ParseUser.CurrentUser;
		// Finds Parse users whose stored FBUserID equals the current Facebook id and logs each
		// one's level1 value.
		ParseQuery<ParseUser> query = ParseUser.Query.WhereEqualTo("FBUserID", FB.UserId);
		query.FindAsync().ContinueWith(t=>{
			foreach(ParseUser user in t.Result) {
				Debug.Log("Got Old User");
				OldUser = user;
				Debug.Log("Old user score is "+OldUser.Get<int>("level1"));
			}
		});
	}

	public void saveReferrer(string referrer){
		print ("parse saving referrer data to server... pushTag length : "+PushNotificationsAndroid.myPushTag.Length);
		// Values of two characters or fewer are not sent; the same length rule guards the push tag
		// below.
		if(referrer.Length>2){

			saveUserDataToParse("myreferrer",referrer.ToString());

		}
		if(PushNotificationsAndroid.myPushTag.Length>2){

			print ("parse saving push notifications id");
			saveUserDataToParse("pnid",PushNotificationsAndroid.myPushTag);
		}


	}

	public void saveGeoLocation(ParseGeoPoint geoPoint){
		print ("parse saving geo location to server...");
		saveUserDataToParse("location",geoPoint);
	}
	// Update is called once per frame
	void Update () {
		// Saving also writes PlayerPrefs, so it waits here for the main thread after the login.
		if(SetParseDataToLocal)
		{
			SetParseDataToLocal=false;
			SetUnlockedLevels();
			saveReferrer(GameConfigs2015.myrefff);
			saveGeoLocation(MironoLocation.myGeoPoint);
		}
		
	}

	private void SetUnlockedLevels()
	{
		// Takes the larger of the local and server counts. Local 4 and server 7 puts 7 in
		// PlayerPrefs and the missions script; local 7 and server 4 changes nothing here.
		int localUnlocked=PlayerPrefs.GetInt(GameEnums.missionsUnlocked,1);
		Debug.Log("Set unlocked : "+localUnlocked);
		if(ParseUser.CurrentUser.ContainsKey("unLockedLevelsCount"))
		{
			
			int parseUnlocked=ParseUser.CurrentUser.Get<int>("unLockedLevelsCount");
			Debug.Log("Set unlocked : "+parseUnlocked);
			if(parseUnlocked>localUnlocked)
			{
				
				
				
				PlayerPrefs.SetInt(GameEnums.missionsUnlocked,parseUnlocked);
				missionsScript.missionsUnlocked=parseUnlocked;
			}
			
		}else{

			// The server has no count yet, so the local one is uploaded.
			saveUserDataToParse(GameEnums.missionsUnlocked,localUnlocked);
		}

		//same for keys..

		int LocalKeys=PlayerPrefs.GetInt(GameEnums.Keys,3);
		
		// Keys follow the same larger-wins rule, with 3 as the local default, and only PlayerPrefs
		// is updated.
		if(ParseUser.CurrentUser.ContainsKey(GameEnums.Keys))
		{
			
			int parseKey=ParseUser.CurrentUser.Get<int>(GameEnums.Keys);
		
			if(parseKey>LocalKeys)
			{
				PlayerPrefs.SetInt(GameEnums.Keys,parseKey);
			}
			
		}else{
			
			saveUserDataToParse(GameEnums.Keys,LocalKeys);
		}
	}

	/// <summary>
	/// Coroutine that waits f seconds and then, if Facebook is logged in, links the Parse user or,
	/// when already linked, just looks up the earlier account, and records the Facebook id.
	/// </summary>
	public IEnumerator LinkFacebookUser (float f){
		yield return new WaitForSeconds (f);
		print ("----------LinkingFacebookUser----");
		if(FB.IsLoggedIn){
			if(!ParseFacebookUtils.IsLinked(user)){
				Debug.Log("user linking to facebook "+ParseUser.CurrentUser.IsAuthenticated);
				Debug.Log("FBUserID::"+FB.UserId);
				// The link, then a Parse login with the Facebook token, then the old-user lookup
				// run as a chain of continuations.
				var linkTask=ParseFacebookUtils.LinkAsync(ParseUser.CurrentUser, FB.UserId, FB.AccessToken,FB.AccessTokenExpiresAt).ContinueWith(t=>{

					
					ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken,FB.AccessTokenExpiresAt).ContinueWith(tt=>{
						
						Debug.Log("parse fb login async... ");
						getOldUser();
					});
					
					Debug.Log("parse fb link async... ");

				});

				// Runs as soon as the link starts, without waiting for it to finish.
				if(Application.loadedLevelName=="LevelSelection")
				{
					parseScoreLoaderScript.obj.getAllScoresFromParse(missionsScript.missionNumber);
				}

				Debug.Log("Parse FB link Successful!!! ");
			
			}else{
				Debug.Log("Already facebook linked user parse...");
				getOldUser();
			}
			
			// Reached in both branches, so the Facebook id is saved on every call while logged in.
			saveUserDataToParse("FBUserID",FB.UserId);

			MainMenu.FindNameAndSetToParse(FB.UserId);
		}

	}

	/// <summary>
	/// Shared write path: sets the field on the current Parse user, saves, fetches again after the
	/// save, and mirrors the value in PlayerPrefs.
	/// </summary>
	public void saveUserDataToParse(string key,object value){
		if(ParseUser.CurrentUser == null) {
			Debug.LogWarning("Renlatia Parse User is Null Can't save Data..");
			return;
		}

		print("-------------- saving userData to Parse------"+key+":::"+value);
		
		// Keys containing "level" are never lowered. With level3 at 500 on the server, saving 400
		// returns here, and neither the server nor PlayerPrefs changes.
		if(key.Contains("level")&&ParseUser.CurrentUser.ContainsKey(key)
		   &&int.Parse(ParseUser.CurrentUser[key].ToString())>(int)value)
		{
			Debug.Log("current levelscore can't push to parse <<::"+key+"::"+value);
			
			return;
		}

		print ("--- saving userData myDataObj is not null----");
		ParseUser.CurrentUser[key]=value;
		ParseUser.CurrentUser.SaveAsync().ContinueWith(t => {
			print("Renlatia new data saved to parse..");
			// Refreshes the local copy once the save completes.
			ParseUser.CurrentUser.FetchAsync();
		});
		
		// A value whose text parses as an int is stored with SetInt; anything else, such as a geo
		// point, is stored as its ToString text.
		if(int.TryParse(value.ToString(),out outValue))
		{
			
			
			PlayerPrefs.SetInt(key,outValue);
		}else{
			PlayerPrefs.SetString(key,value.ToString());
		}
		
		// While Facebook is logged in, every save also refreshes the players' level data.
		if(FB.IsLoggedIn){
		
			parseScoreLoaderScript.GetPlayersIDWithLevel();

		}
	}

	

	/// <summary>
	/// Coroutine that fetches the level XML and falls back to the bundled RunRun2LevelData resource
	/// on any download error.
	/// </summary>
	public IEnumerator getMyXML(){
		#pragma warning disable 0618
		print ("parse configssss");
		WWW www=new WWW(AMAZON_URL);
		yield return www;

		if(www.error==null){
			
			Debug.Log("Renlatia xml is loading from backup bribevia");
			xmlText=www.text;

			print("taken from amazon"+xmlText);
			
		}else{
			Debug.Log("xml error from amazon levels "+www.error);
			loadLocalXML();

		}
			
	
	}

	void loadLocalXML(){
		TextAsset ta=(TextAsset)Resources.Load("RunRun2LevelData");

		xmlText=ta.text;
		print("taken from locka"+xmlText);
	}
}
