/*
 * Runs the game's social-network side from one persistent component. It starts the SDK, and after
 * login it links the Parse user and fetches the profile, friend lists, the player's picture, app
 * scores and pending app requests. Results go into static lists and caches (pictures and names
 * keyed by user id, request ids) that popup rows and other scripts read. The friend and request
 * popups are built from those lists. Selections in their rows fill the id lists that asking for,
 * sending and accepting lives then use. Accepted gifts add keys locally and in Parse, and handled
 * requests are deleted and remembered so counts and popups hide them at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using System;
using P31;


public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Share passes these four constants to the feed dialog as the link, its name, its caption and
	/// its picture.
	/// </summary>
	public const string GAME_URL = "https://play.google.com/store/apps/details?id=com.timuzsolutions.runrun3d2&referrer=fbpost";
	public const string GAME_NAME = "Run Run 3D 2";
	public const string GAME_CAPTION = "Play the Best running game";
	public const string GAME_ICON_URL = "http://goo.gl/3B3Agd";

	/// <summary>
	/// Friend cell prefab; it must carry a GetImage component, which InstantiateFriendList fills
	/// in.
	/// </summary>
	public GameObject FriendPrefab;
	/// <summary>
	/// Request row prefab; it must carry a Request component, which ShowRequests fills in.
	/// </summary>
	public GameObject FriendRequestPrefab;

	/// <summary>
	/// Object id attached to every life request and life gift sent through FB.AppRequest.
	/// </summary>
	public string LifeObjectID;

	private delegate void LoadPictureCallback (Texture texture);

	/// <summary>
	/// These are read after Util.GetFriendList has run on the raw friend lists; OpenPopup logs
	/// their counts right after that call.
	/// </summary>
	public static List<FriendsDetails> InvitableFriends;
	public static List<FriendsDetails> PlayingFriends;

	/// <summary>
	/// InvitionIds and AskLifeIds are the targets AskLifeEventHandler uses for the two friend tabs.
	/// SendLifeIds and AcceptLifeIds hold the senders of the listed requests. RemovedRequestIDS
	/// keeps every request deleted this run so that it stays hidden.
	/// </summary>
	public static List<string> InvitionIds, AskLifeIds,SendLifeIds,AcceptLifeIds, RemovedRequestIDS;
	/// <summary>
	/// Request ids that match the rows in each request tab; they are deleted after the lives are
	/// sent or accepted.
	/// </summary>
	public static List<string> SendRequestIds, AcceptRequestIds, AppFriendIds;
	/// <summary>
	/// Static so friend cells are built only once per run, whichever OpenPopup overload gets there
	/// first.
	/// </summary>
	public static bool IsInstantiatedFriendsListPopup = false;

	public GameObject FriendsListPopup;

	/// <summary>
	/// Selected tab: 0 means invitable friends here and "asked for" requests in ActiveRequestsList;
	/// any other value means playing friends or received gifts.
	/// </summary>
	public static int ActiveFriendsList = 0;
	public static int ActiveRequestsList = 0;
	public static bool IsFBPopupOpened = false;
	public GameObject RequestListPopupPrefab, RequestPopup;

	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Width in pixels of the right-hand strip that IsInTournamentArea tests.
	/// </summary>
	private int tournamentWidth = 512;
	public Texture DummyTex;
	/// <summary>
	/// Display names by user id, filled by AddProfilePic and FindNameAndSetToParse and read through
	/// GetPlayerName.
	/// </summary>
	public static Dictionary<string, string> PlayerNames = new Dictionary<string, string>();
	public GameObject[] ScrollAreas;
	
	bool haveUserPicture = false;
	
	float tournamentLength = 0.0f;
	int mainMenuLevel = 0;
	string recentFBRequestsResult = string.Empty;

	string popupMessage;
	float popupTime;
	float popupDuration;

	Vector2 mouseLastPos;
	bool mouseDragging;
	Vector2 buttonPos;

	public static event LoggedIn LoggedInEvent;
	public static event SelectFriend SelectFriendEvent;
	public static event Popup PopupEvent;
	public static event Popup RequestPopupEvent;
	public static event Popup ClosePopupEvent;
	public static event Popup CloseRequestPopupEvent;
	/// <summary>
	/// A single Graph call returns the id, first name, up to 30 friends who use the app and up to
	/// 30 invitable friends, each with a 128x128 picture.
	/// </summary>
	string meQueryString = "/v2.0/me?fields=id,first_name,friends.limit(30).fields(first_name,id,picture.width(128).height(128)),invitable_friends.limit(30).fields(first_name,id,picture.width(128).height(128),devices)";

	/// <summary>
	/// Raw lists from the last profile response. They stay null until APICallback runs, and both
	/// OpenPopup overloads wait on that.
	/// </summary>
	static List<object> friends = null;
	static List<object> invitableFriends = null;
	static Dictionary<string, string> profile = null;
	static List<object> scores = null;

	/// <summary>
	/// Picture cache shared by every loader. Each loader checks the key before it starts a download
	/// and again when the texture arrives, so two overlapping loads for one id never add it twice.
	/// </summary>
	public static Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();
	/// <summary>
	/// Parsed pending requests from the last successful RequestCallback.
	/// </summary>
	List<RequestData> requestsDetails;

	List<GetImage> invitationsBackup = new List<GetImage>();
	List<GetImage> asklifeIdsBackup = new List<GetImage>();
	/// <summary>
	/// Empty form sent with every DELETE request.
	/// </summary>
	Dictionary<string, string> formData = new Dictionary<string, string>();

	/// <summary>
	/// WAITING_FOR_INITIAL_PLAYER_DATA is only left through checkIfUserDataReady. OnLevelWasLoaded
	/// requeries scores only in DONE.
	/// </summary>
	private enum LoadingState
	{
		WAITING_FOR_INIT,
		WAITING_FOR_INITIAL_PLAYER_DATA,
		DONE
	}
	
	public delegate void LoggedIn(bool loggedIn);
	public delegate void Popup();
	public delegate void SelectFriend(bool isSelected);

	static MainMenu _instance;
	float currentNormalY, currentInviteY;
	
	/// <summary>
	/// Returns the scene's MainMenu if there is one. Otherwise it creates a new GameObject with
	/// this component and a DontDestroy component, so callers always get an instance.
	/// </summary>
	public static MainMenu Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType(typeof(MainMenu)) as MainMenu;
			}
			
			if (!_instance) {
				_instance = new GameObject().AddComponent<MainMenu>();
				_instance.gameObject.AddComponent<DontDestroy>();
			}
			
			return _instance;
		}
	}
	/// <summary>
	/// Until a request result has arrived, this is the plain list count. After that, deleted
	/// requests are left out.
	/// </summary>
	public int NoOfRequests
	{
		get
		{
			if (requestsDetails == null)
				requestsDetails = new List<RequestData>();
			if(!string.IsNullOrEmpty(recentFBRequestsResult))
			{
				return RemoveIDsCount();
			}
			else
				return requestsDetails.Count;
		}
	}
	/// <summary>
	/// Counts requests whose ids are not in RemovedRequestIDS. For example, 5 pending requests with
	/// 2 of them deleted this run gives 3.
	/// </summary>
	public int RemoveIDsCount()
	{
		int counter = 0;
		for (int i = 0; i < requestsDetails.Count; i++) 
		{
			if(RemovedRequestIDS.Contains(requestsDetails[i].RequestID))
			{
				counter ++;
			}
		}
		return requestsDetails.Count - counter;
	}
	/// <summary>
	/// setDefaults runs before FB.Init so every static list exists before any SDK callback or popup
	/// touches it.
	/// </summary>
	void Awake()
	{
		Util.Log("Awake");

		setDefaults ();
		DontDestroyOnLoad (gameObject);

		FB.Init(SetInit, OnHideUnity);
	}
	void OnEnable()
	{
		FBLoginButton.LoginEvent += LoginEventHandler;
		AskLives.AskLifeEvent += AskLifeEventHandler;
	}
	void OnDisable()
	{
		FBLoginButton.LoginEvent -= LoginEventHandler;
		AskLives.AskLifeEvent -= AskLifeEventHandler;
	}
	/// <summary>
	/// Both OnDisable and OnDestroy unsubscribe. Removing a handler that is not subscribed has no
	/// effect, so running both is harmless.
	/// </summary>
	void OnDestroy()
	{
		// remove event listeners
		FBLoginButton.LoginEvent -= LoginEventHandler;
		AskLives.AskLifeEvent -= AskLifeEventHandler;
	}
	/// <summary>
	/// Replaces every static id and friend list with an empty one. Data from an earlier instance
	/// does not survive a new Awake.
	/// </summary>
	void setDefaults()
	{
		InvitableFriends = new List<FriendsDetails> ();
		PlayingFriends = new List<FriendsDetails> ();
		InvitionIds = new List<string>();
		AppFriendIds = new List<string>();

		AskLifeIds = new List<string> ();
		SendLifeIds = new List<string> ();
		AcceptLifeIds = new List<string> ();
		requestsDetails = new List<RequestData> ();
		SendRequestIds = new List<string> ();
		AcceptRequestIds = new List<string> ();
		RemovedRequestIDS = new List<string> ();
	}
	/// <summary>
	/// Called by the SDK once it is ready. A stored session goes straight into loading, and
	/// listeners hear the login state either way.
	/// </summary>
	void SetInit()
	{
		Util.Log("SetInit");

		enabled = true;

		if (FB.IsLoggedIn) 
		{
			Util.Log("Already logged in");
			OnLoggedIn();
			loadingState = LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA;
		}
		else
		{
			loadingState = LoadingState.DONE;
		}
		
		if (LoggedInEvent != null)
		{
			LoggedInEvent(FB.IsLoggedIn);
		}
	}
	/// <summary>
	/// Pauses game time while an SDK dialog covers the game and restores normal speed when the game
	/// is shown again.
	/// </summary>
	void OnHideUnity(bool isGameShown)
	{
		Util.Log("OnHideUnity");
		if(!isGameShown)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// Runs after the login dialog. Listeners are told the outcome even when the user cancelled, so
	/// UI such as the login button can update.
	/// </summary>
	void LoginCallback(FBResult result)
	{
		Util.Log("LoginCallback");
		
		if (FB.IsLoggedIn)
		{
			OnLoggedIn();
		}
		
		if (LoggedInEvent != null)
		{
			LoggedInEvent(FB.IsLoggedIn);
		}
		RefreshRequests ();
	}

	/// <summary>
	/// Deferred actions: a share or a friends popup asked for before login runs once OnLoggedIn and
	/// APICallback see these flags.
	/// </summary>
	public static bool IsShareOnLoggedIn = false, OpenPopupOnLoggedIn = false;
	LoadingState loadingState = LoadingState.WAITING_FOR_INIT;
	
	/// <summary>
	/// Starts every post-login load at once. The profile, own picture and scores come back through
	/// separate callbacks, in any order.
	/// </summary>
	void OnLoggedIn()
	{
		Util.Log("Logged in. ID: " + FB.UserId);
		StartCoroutine(InitializeParseUser.mee.LinkFacebookUser(0f));
		// The flag is cleared before Share so that a later login does not post again.
		if (IsShareOnLoggedIn) {
						IsShareOnLoggedIn = false;
						Share ();
				}

		RefreshRequests ();

		// Request player info and profile picture
		FB.API(meQueryString, Facebook.HttpMethod.GET, APICallback);

		LoadPictureAPI(Util.GetPictureURL("me", 128, 128), MyPictureCallback);
		QueryScores();
	}
	/// <summary>
	/// Fetches the app's score entries together with each entry's user; ScoresCallback processes
	/// them.
	/// </summary>
	void QueryScores()
	{
		FB.API("/app/scores?fields=score,user.limit(20)", Facebook.HttpMethod.GET, ScoresCallback);
	}
    /// <summary>
    /// The feed description is built from the distance saved in PlayerPrefs, which is 0 if none is
    /// stored.
    /// </summary>
    public void Share()
    {
        FB.Feed(FB.UserId, GAME_URL, GAME_NAME, GAME_CAPTION, "Hey.. My score is " + PlayerPrefs.GetInt(GameEnums.Distance), GAME_ICON_URL, string.Empty, string.Empty, string.Empty, string.Empty, null, ShareCallBack);
        Analytics.gua.sendEventHit("shareFacebook", "SharePublishEvent", null, -1);
    }
	void ShareCallBack(FBResult response)
	{
		Debug.Log(response.Text);
	}
	/// <summary>
	/// Lets the message button refresh its count if one is in the current scene; otherwise nothing
	/// happens.
	/// </summary>
	void updateFBMessagesText()
	{
		FBMessageButton fbButton = FindObjectOfType<FBMessageButton>();
		if(fbButton)
			fbButton.GotMessages();
	}
	/// <summary>
	/// Keeping the raw text makes NoOfRequests switch to the count that leaves out removed
	/// requests. On error the previous requests stay in place.
	/// </summary>
	void RequestCallback(FBResult result)
	{
		Util.Log("name read requests "+result.Text);

		if (result.Error != null)
		{
			Util.LogError("name requests error :" + result.Error);
			return;
		}
		
		recentFBRequestsResult = result.Text;
		requestsDetails = Util.DeserializeRequests(recentFBRequestsResult);
		updateFBMessagesText();
		for(int i=0; i < requestsDetails.Count ; i++)
		{
			string senderID = requestsDetails[i].SenderID;
			
			if(!friendImages.ContainsKey(senderID))
			{
				// senderID is declared inside the loop body, so each callback captures its own
				// sender's id.
				LoadPictureAPI(Util.GetPictureURL(senderID, 128, 128), delegate(Texture pictureTexture) {
					if(pictureTexture != null && !friendImages.ContainsKey(senderID))
						friendImages.Add(senderID,pictureTexture);
				});
			}
		}
	}

	/// <summary>
	/// Fills both caches for one user: the picture through LoadPictureAPI and the name through a
	/// Graph lookup on the id. Either step is skipped when that id is already cached.
	/// </summary>
	public void AddProfilePic (string userId)// The same function to get profile Images from Ids
	{
		Debug.Log ("Adding player names....");
		if(!friendImages.ContainsKey(userId))
		{

			LoadPictureAPI(Util.GetPictureURL(userId, 128, 128), delegate(Texture pictureTexture) {
				if(pictureTexture != null && !friendImages.ContainsKey(userId))
					friendImages.Add(userId, pictureTexture);
			});
		}
		if(!PlayerNames.ContainsKey(userId))
		{
			FB.API(userId, Facebook.HttpMethod.GET, delegate(FBResult outputData) {
				if(outputData != null)
				{
					string data = outputData.Text;
					Debug.Log ("player details "+data);
					if(data != null)
					{
						// The response is expected to be a JSON object with a "name" key. Each
						// callback checks the cache again because lookups for the same id may
						// overlap.
						var dict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(data);
						string name = (string)dict["name"];
						if(!PlayerNames.ContainsKey(userId))
						{
							PlayerNames.Add(userId, name);
						}
					}
				}
			}, new Dictionary<string, string>( ));	
		}
	}
	/// <summary>
	/// Looks up the user's name, saves it to Parse under "myname" and caches it in PlayerNames as
	/// well.
	/// </summary>
	public static void FindNameAndSetToParse(string userId) //This function is to make searching user list with User names
	{
		FB.API(userId, Facebook.HttpMethod.GET, delegate(FBResult outputData) {
			if(outputData != null)
			{
				string data = outputData.Text;
				Debug.Log ("player details "+data);
				if(data != null)
				{
					var dict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(data);
					string name = (string)dict["name"];
					Debug.LogWarning("Got facebook user name : "+name);
					InitializeParseUser.mee.saveUserDataToParse("myname", name);
					if(!PlayerNames.ContainsKey(userId))
					{
						PlayerNames.Add(userId, name);
					}
				}
			}
		}, new Dictionary<string, string>( ));	
	}
	/// <summary>
	/// Falls back to DummyTex when no picture has been cached yet for that id.
	/// </summary>
	public Texture GetProfilePic(string userId)
	{
		Texture picTexture = new Texture ();
		if (friendImages.TryGetValue (userId, out picTexture)) {
			return picTexture;
		}
		Debug.Log("No profile pic with specified Id "+userId);
		return DummyTex;
	}
	/// <summary>
	/// Falls back to the text "Player" until AddProfilePic or FindNameAndSetToParse has cached a
	/// name.
	/// </summary>
	public string GetPlayerName(string userId)
	{		
		string name = string.Empty;
		if (PlayerNames.TryGetValue (userId, out name)) {
			return name;
		}
		Debug.Log ("No player name found with this UserId");
		return "Player";
	}
	/// <summary>
	/// Same cached picture load as in RequestCallback, for a single sender.
	/// </summary>
	void GetFriendImage(string senderID)
	{
		if(!friendImages.ContainsKey(senderID))
		{
			LoadPictureAPI(Util.GetPictureURL(senderID, 128, 128), delegate(Texture pictureTexture) {
				if(pictureTexture != null && !friendImages.ContainsKey(senderID))
					friendImages.Add(senderID,pictureTexture);
			});
		}
	}

	/// <summary>
	/// On error the same profile query is sent again at once, and this repeats until a response
	/// without an error arrives.
	/// </summary>
	void APICallback(FBResult result)
	{
		Util.Log("APICallback");
		
		if (result.Error != null)
		{
			Util.LogError(result.Error);
			// Let's just try again
			FB.API(meQueryString, Facebook.HttpMethod.GET, APICallback);
			return;
		}
		
		profile = Util.DeserializeJSONProfile(result.Text);
		// Setting the username is one of the two conditions checkIfUserDataReady waits for.
		GameStateManager.Username = profile["first_name"];

		friends = Util.DeserializeJSONFriends(result.Text, false);
		invitableFriends = Util.DeserializeJSONFriends (result.Text, true);

		// With the flag set, the popup opens and is shown. Otherwise the friend cells are only
		// built ahead of time, so a later OpenPopup just shows them.
		if (OpenPopupOnLoggedIn)
						OpenPopup ();
				else {
						OpenPopup (false); // PrePopulating the friends pop
				}
		AppFriendIds = PlayingFriends.ConvertAll (friend => friend.ID);
		parseScoreLoaderScript.SetAppFriendsArray ();

		checkIfUserDataReady ();
	}
	/// <summary>
	/// A null texture starts the load again. Success stores the picture for the game state and in
	/// the shared cache.
	/// </summary>
	void MyPictureCallback(Texture texture)
	{
		Util.Log("MyPictureCallback");
		if (texture == null)
		{
			// Let's just try again
			LoadPictureAPI(Util.GetPictureURL(FB.UserId, 128, 128), MyPictureCallback);
			return;
		}
		
		GameStateManager.UserTexture = texture;
		if(!friendImages.ContainsKey(FB.UserId))
			friendImages.Add(FB.UserId, texture);
		haveUserPicture = true;
		checkIfUserDataReady();
	}

	/// <summary>
	/// Convert.ToInt32 reads both numeric entries and the string entries ScoresCallback writes
	/// back, for example "1500".
	/// </summary>
	int getScoreFromEntry(object obj) 
	{
		Dictionary<string,object> entry = (Dictionary<string,object>) obj;
		return Convert.ToInt32(entry["score"]);
	}
	
	/// <summary>
	/// Builds a new score list on each call, so an error keeps the previous list.
	/// </summary>
	void ScoresCallback(FBResult result) 
	{
		Util.Log("ScoresCallback");
		
		if (result.Error != null)
		{
			Util.LogError(result.Error);
			return;
		}
		
		scores = new List<object>();
		List<object> scoresList = Util.DeserializeScores(result.Text);
		
		foreach (object score in scoresList) {
			var entry = (Dictionary<string,object>) score;
			var user = (Dictionary<string,object>) entry["user"];
			
			string userId = (string)user["id"];
			
			// this entry is the current player's; store it in a dedicated variable, 
			// AND add it to the main score list
			if (String.Equals(userId, FB.UserId)) 
			{
				int serverScoreForThisPlayer = getScoreFromEntry(entry);
				Util.Log("Local players score on server is " + serverScoreForThisPlayer);
				
				// The higher of the server and local scores wins. For example, a server score of
				// 1200 and a local score of 1500 stores "1500" and sets HighScore to 1500.
				if (serverScoreForThisPlayer < GameStateManager.Score)
				{
					Util.Log("Locally overriding with just acquired score: " + GameStateManager.Score);
					serverScoreForThisPlayer = GameStateManager.Score;
				}
				
				entry["score"] = serverScoreForThisPlayer.ToString();
				GameStateManager.HighScore = serverScoreForThisPlayer;
			}
			
			
			scores.Add(entry);
			
			
			if(!friendImages.ContainsKey(userId))
			{
				LoadPictureAPI(Util.GetPictureURL(userId, 128, 128), delegate(Texture pictureTexture) {
					if(pictureTexture != null && !friendImages.ContainsKey(userId))
						friendImages.Add(userId, pictureTexture);
				});
			}
		}
		
		// Negating the comparison sorts from highest to lowest. For example, entries of 300 and
		// 900 end up as 900 then 300.
		scores.Sort(delegate(object firstObj, object secondObj) {
			return -getScoreFromEntry(firstObj).CompareTo(getScoreFromEntry(secondObj));
		});
	}

	/// <summary>
	/// Loading finishes only when login started it and both the player's picture and first name
	/// have arrived, whichever comes last.
	/// </summary>
	void checkIfUserDataReady()
	{
		Util.Log("checkIfUserDataReady");
		if (loadingState == LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA && haveUserPicture && !string.IsNullOrEmpty(GameStateManager.Username))
		{
			Util.Log("user data ready");
			loadingState = LoadingState.DONE;
		}
	}
	
	/// <summary>
	/// mainMenuLevel is 0, so coming back to scene 0 after loading has finished refreshes the
	/// scores for a logged-in player.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		Util.Log("OnLevelWasLoaded");
		if (level == mainMenuLevel && loadingState == LoadingState.DONE)
		{
			Util.Log("Returned to main menu");
			if (FB.IsLoggedIn)
			{
				QueryScores();
			}
		}
	}
	
	void OnApplicationFocus(bool hasFocus)
	{
		Util.Log("hasFocus " + (hasFocus?"Y":"N"));
	}
	
	/// <summary>
	/// True for points in the rightmost 512 pixels of the screen.
	/// </summary>
	bool IsInTournamentArea(Vector2 p)
	{
		return p.x > Screen.width - tournamentWidth;
	}
	
	/// <summary>
	/// Keeps the scroll offset between 0 and tournamentLength minus the screen height. With a
	/// length of 2000 and a height of 800, the offset stops at 1200. When the content is shorter
	/// than the screen, the negative upper limit is replaced by 0.
	/// </summary>
	void ScrollTournament(float delta)
	{
		scrollPosition.y += delta;
		
		if (scrollPosition.y > tournamentLength - Screen.height)
		{
			scrollPosition.y = tournamentLength - Screen.height;
		}
		
		if (scrollPosition.y < 0.0f)
		{
			scrollPosition.y = 0.0f;
		}
	}
	/// <summary>
	/// Adds nothing while logged out. Results arrive in RequestCallback.
	/// </summary>
	public void RefreshRequests()
	{
		if (FB.IsLoggedIn) 
		{
			FB.API("/me/apprequests?access_token="+FB.AccessToken, Facebook.HttpMethod.GET, RequestCallback);
		}
	}

    /// <summary>
    /// Works as a toggle: logged out it opens the login dialog, and logged in it logs out and tells
    /// listeners right away.
    /// </summary>
    public void LoginEventHandler()
    {
        if (!FB.IsLoggedIn)
        {
            Analytics.gua.sendEventHit("loginFacebook", "FBloggedin", null, -1);
            FB.Login("public_profile,user_friends,email", LoginCallback);
        }
        else
        {
            FB.Logout();
            if (LoggedInEvent != null)
                LoggedInEvent(false);
        }
    }

    #region Popups



    /// <summary>
    /// Lays cells out in two columns: even indexes at x 0 and odd indexes at x -2.5, moving down
    /// 0.8 after each odd index. Indexes 0 and 1 share one row, and index 2 starts the next row 0.8
    /// lower.
    /// </summary>
    void InstantiateFriendList(List<FriendsDetails> Friends, bool isInvitable)
    {
        #region isInvitable == true
        if (isInvitable)
        {
            int i = 0;
            for (; i < Friends.Count; i++)
            {
                GameObject friendObj = (GameObject)Instantiate(FriendPrefab);
                friendObj.transform.parent = ScrollAreas[0].transform;
                if (i % 2 == 0)
                    friendObj.transform.localPosition = new Vector3(0f, currentInviteY, 5);
                else
                    friendObj.transform.localPosition = new Vector3(-2.5f, currentInviteY, 5);
                GetImage image = friendObj.GetComponent<GetImage>();
                image.Name = Friends[i].FirstName;
                image.ImageURL = Friends[i].ImageURL;
                image.IsAnInvite = true;
                image.ID = Friends[i].ID;
                image.IsSelected = true;

                image.IsExistedInAll = true;
                StartCoroutine(image.LoadPictureEnumerator());
                if (i % 2 == 1)
                    currentInviteY -= 0.8f;
                invitationsBackup.Add(image);
            }
            // Playing friends are also added to the invitable tab, marked as non-invites. They
            // continue the index i from the loop above, so the grid carries on without a gap.
            for (int j = 0; j < PlayingFriends.Count; j++)
            {
                GameObject friendObj = (GameObject)Instantiate(FriendPrefab);
                friendObj.transform.parent = ScrollAreas[0].transform;
                if (i % 2 == 0)
                    friendObj.transform.localPosition = new Vector3(0f, currentInviteY, 5);
                else
                    friendObj.transform.localPosition = new Vector3(-2.5f, currentInviteY, 5);
                GetImage image = friendObj.GetComponent<GetImage>();
                image.Name = PlayingFriends[j].FirstName;
                image.ImageURL = PlayingFriends[j].ImageURL;
                image.IsAnInvite = false;
                image.ID = PlayingFriends[j].ID;
                image.IsSelected = true;

                image.IsExistedInAll = true;
                StartCoroutine(image.LoadPictureEnumerator());
                if (i % 2 == 1)
                    currentInviteY -= 0.8f;
                invitationsBackup.Add(image);
                i++;
            }
        }
        #endregion
        else
        {
            // The playing-friends tab keeps its own row position, currentNormalY, and backup list.
            for (int i = 0; i < Friends.Count; i++)
            {
                {
                    GameObject friendObj = (GameObject)Instantiate(FriendPrefab);
                    friendObj.transform.parent = ScrollAreas[1].transform;

                    if (i % 2 == 0)
                        friendObj.transform.localPosition = new Vector3(0f, currentNormalY, 5);
                    else
                        friendObj.transform.localPosition = new Vector3(-2.5f, currentNormalY, 5);
                    GetImage image = friendObj.GetComponent<GetImage>();
                    image.Name = Friends[i].FirstName;
                    image.ImageURL = Friends[i].ImageURL;
                    image.IsAnInvite = false;
                    image.ID = Friends[i].ID;
                    image.IsSelected = true;

                    image.IsExistedInAll = false;
                    StartCoroutine(image.LoadPictureEnumerator());
                    if (i % 2 == 1)
                        currentNormalY -= 0.8f;
                    asklifeIdsBackup.Add(image);
                }
            }
        }
    }

    /// <summary>
    /// The first call with friend data builds the cells and shows the popup. Later calls select the
    /// shown cells afresh and show it again.
    /// </summary>
    public void OpenPopup()
    {
        if (!IsInstantiatedFriendsListPopup)
        {		
            if (friends == null || invitableFriends == null)
            {
                Debug.Log("No Friends found");
                // When the popup was requested at login, this retries every second until
                // APICallback has stored the friend lists.
                if (OpenPopupOnLoggedIn)
                    Invoke("OpenPopup", 1);
                return;
            }
            OpenPopupOnLoggedIn = false;
            IsInstantiatedFriendsListPopup = true;
            Util.GetFriendList(friends, false);
            Util.GetFriendList(invitableFriends, true);
            Debug.Log("name friends count : " + PlayingFriends.Count + " : " + InvitableFriends.Count);
            for (int i = 0; i < PlayingFriends.Count; i++)
            {
                Debug.Log("name : " + PlayingFriends[i].FirstName + " : " + i + " : " + PlayingFriends[i].ID);
                AddProfilePic(PlayingFriends[i].ID);
            }

            InstantiateFriendList(InvitableFriends, true);
            InstantiateFriendList(PlayingFriends, false);
            if (PopupEvent != null)
                PopupEvent();
        }
        else
        {
            // Clearing the id lists drops targets selected the last time the popup was open.
            OpenPopupOnLoggedIn = false;
            InvitionIds.Clear();
            AskLifeIds.Clear();
            // The shown cells are selected again, as SelectAllFriends shows after PopupEvent.
            MakeListSelected();
            if (PopupEvent != null)
                PopupEvent();
        }

    }
    /// <summary>
    /// Tells every friend cell to mark itself selected.
    /// </summary>
    public void MakeListSelected()
    {
        if (SelectFriendEvent != null)
            SelectFriendEvent(true);    
    }
    /// <summary>
    /// Builds the friend cells without raising PopupEvent, and also starts the Parse player-level
    /// lookup. When no friend data exists yet it does nothing.
    /// </summary>
    public void OpenPopup(bool val)
    {
        if (!IsInstantiatedFriendsListPopup)
        {		
            if (friends == null || invitableFriends == null)
            {
                return;
            }
            IsInstantiatedFriendsListPopup = true;
            Util.GetFriendList(friends, false);
            Util.GetFriendList(invitableFriends, true);
            Debug.Log("name friends count : " + PlayingFriends.Count + " : " + InvitableFriends.Count);
            parseScoreLoaderScript.GetPlayersIDWithLevel();
            for (int i = 0; i < PlayingFriends.Count; i++)
            {
                Debug.Log("name : " + PlayingFriends[i].FirstName + " : " + i + " : " + PlayingFriends[i].ID);
                AddProfilePic(PlayingFriends[i].ID);
            }

            InstantiateFriendList(InvitableFriends, true);
            InstantiateFriendList(PlayingFriends, false);
        }
    }

    /// <summary>
    /// The id lists are cleared before listeners toggle the cells, so cells being selected again
    /// can add their ids back.
    /// </summary>
    void SelectDeselectFriends(bool select)
    {
        InvitionIds.Clear();
        AskLifeIds.Clear();
        if (SelectFriendEvent != null)
            SelectFriendEvent(select);
    }

    #endregion

    /// <summary>
    /// Acts on whichever request tab is open: tab 0 sends lives back to those who asked, and any
    /// other tab accepts the received gifts.
    /// </summary>
    public void SendOrAcceptLives()
    {
        if (ActiveRequestsList == 0)
            SendLives();
        else
            AcceptLives();
    }
    /// <summary>
    /// Sends to the listed senders; lifeSentCallback deletes their requests once the dialog sends.
    /// </summary>
    void SendLives()
    {
        sendLife(SendLifeIds.ToArray());
    }
    /// <summary>
    /// Each listed gift counts as one key.
    /// </summary>
    void AcceptLives()
    {
        acceptLife(AcceptLifeIds.Count);
        DeleteRequest(AcceptRequestIds.ToArray());
    }

    /// <summary>
    /// Resets the send and accept id lists and then builds the request popup. The first tab gets
    /// requests whose AskingFor is exactly "Life". The second tab gets other AskingFor values that
    /// contain "Life". Requests deleted this run are skipped in both.
    /// </summary>
    public void ShowRequests()
    {
        // A new popup opens on its first tab.
        ActiveRequestsList = 0;
        SendLifeIds = new List<string>();
        SendRequestIds = new List<string> ();
        AcceptLifeIds = new List<string> ();
        AcceptRequestIds = new List<string> ();
        RequestPopup = (GameObject)GameObject.Instantiate (RequestListPopupPrefab);
        RequestPopup.transform.localPosition = new Vector3 (0f, 30f, 0f);
        TabSelector popup = RequestPopup.GetComponentInChildren<TabSelector> ();
        float currentLocalY = 0f, acceptReqY = 0f;
        Vector3 tempLocalPosition = new Vector3 (0f, 0f, 5f);
        if (requestsDetails != null)
        {
            foreach (var currentObject in requestsDetails)
            {
                    if (RemovedRequestIDS.Contains (currentObject.RequestID))
                        continue;
                    string senderName = currentObject.SenderName;
                    string askFor = currentObject.AskingFor;
                    if (askFor == "Life")
                        askFor = "Asked for life";
                    else if (askFor.Contains ("Life")) // if other gift
                        continue;
                    else
                        continue;
                    tempLocalPosition.y = currentLocalY;
                    GameObject FriendRequest = (GameObject)GameObject.Instantiate (FriendRequestPrefab);
                    FriendRequest.transform.parent = popup.ScrollAreas [0].transform;
                    FriendRequest.transform.localPosition = tempLocalPosition;
                    Request friendRequestScript = FriendRequest.GetComponent<Request> ();

                    // Names longer than 10 characters are cut to their first 10 characters.
                    friendRequestScript.NameText.text = (senderName.Length > 10) ? senderName.Substring (0, 10) : senderName;
                    friendRequestScript.InfoText.text = "Asked for key";
                    friendRequestScript.IsExistedToSent = true;
                    friendRequestScript.IsSelected = true;
                    friendRequestScript.UserID = currentObject.SenderID;
                    friendRequestScript.RequestID = currentObject.RequestID;
                SendLifeIds.Add (friendRequestScript.UserID);
                SendRequestIds.Add (friendRequestScript.RequestID);
                    Texture outputTexture;
                    // The sender's picture appears only if it is already cached; RequestCallback
                    // preloads these pictures.
                    if (friendImages.TryGetValue (currentObject.SenderID, out outputTexture)) {
                        friendRequestScript.ProfilePic.material.mainTexture = outputTexture;
                    }
                    // Each row sits 1.05 below the previous one in its tab.
                    currentLocalY -= 1.05f;
           }
            foreach (var currentObject in requestsDetails)
            {
                    if (RemovedRequestIDS.Contains (currentObject.RequestID))
                        continue;
                    string senderName = currentObject.SenderName;
                    string askFor = currentObject.AskingFor;
                    // The exact value "Life" is a request for a life and belongs to the first tab,
                    // so only other values that contain "Life" count as gifts here.
                    if (askFor != "Life" && askFor.Contains ("Life")) {
                        askFor = "Gave you a life";
                    } else
                        continue;
                    tempLocalPosition.y = acceptReqY;
                    GameObject FriendRequest = (GameObject)GameObject.Instantiate (FriendRequestPrefab);
                    FriendRequest.transform.parent = popup.ScrollAreas [1].transform;
                    FriendRequest.transform.localPosition = tempLocalPosition;
                    Request friendRequestScript = FriendRequest.GetComponent<Request> ();
                    friendRequestScript.NameText.text = (senderName.Length > 10) ? senderName.Substring (0, 10) : senderName;
                    friendRequestScript.InfoText.text = "Gave you a key";
                    friendRequestScript.IsExistedToSent = false;
                    friendRequestScript.IsSelected = true;
                    friendRequestScript.UserID = currentObject.SenderID;
                    friendRequestScript.RequestID = currentObject.RequestID;
                AcceptLifeIds.Add (friendRequestScript.UserID);
                AcceptRequestIds.Add (friendRequestScript.RequestID);
                Texture outputTexture;
                if (friendImages.TryGetValue (currentObject.SenderID, out outputTexture)) {
                    friendRequestScript.ProfilePic.material.mainTexture = outputTexture;
                }
                acceptReqY -= 1.05f;
            }
            // The event is raised only after both tabs are filled; without parsed requests no
            // event is raised.
            if (RequestPopupEvent != null)
                RequestPopupEvent ();
        } else {
            Debug.Log("Reading Requests..");
        }
    }
	
	/// <summary>
	/// Opens the request dialog with no preset recipients and a limit of five.
	/// </summary>
	void askedForLife()
	{
		FB.AppRequest(
			"Life",
			OGActionType.AskFor,
			LifeObjectID,
			null,
			null,
			5,
			"Asking for lives",
			"Can you give a life?",
			appRequestCallback
			);
	}
    /// <summary>
    /// Sends the request to the targets selected in the open friend tab. An empty selection sends
    /// nothing.
    /// </summary>
    void AskLifeEventHandler()
    {
        if (ActiveFriendsList == 0)
        {
            if (InvitionIds.Count > 0)
                FB.AppRequest("Life", OGActionType.AskFor, LifeObjectID, InvitionIds.ToArray(), "Asking for life", "Donate life", appRequestCallback);
            else
                Debug.Log("No invitation ids");
        }
        else
        {
            if (AskLifeIds.Count > 0)
                FB.AppRequest("Life", OGActionType.AskFor, LifeObjectID, AskLifeIds.ToArray(), "Asking for life", "Donate life", appRequestCallback);
            else
                Debug.Log("No Asklife ids");
        }
    }

    /// <summary>
    /// Returns a life to each listed sender. An empty array skips the dialog, and lifeSentCallback
    /// then never runs.
    /// </summary>
    void sendLife(string[] to)
    {
        if (to.Length > 0)
            FB.AppRequest("Accept Life", OGActionType.Send, LifeObjectID,
                       to , "Life accepted", "Got life!!!", lifeSentCallback);
    }

    /// <summary>
    /// Adds one key per accepted gift to the saved count and mirrors it to Parse when that
    /// component exists. For example, 10 saved keys and 3 gifts store 13. A count of 0 does nothing
    /// and leaves the popup open.
    /// </summary>
    void acceptLife(int giftCount)
    {
        Util.Log(giftCount + " keys added");
        if (giftCount > 0)
        {
            int keys = PlayerPrefs.GetInt(GameEnums.Keys);
            keys += giftCount;

				AlertPopUp.mee.AlertTxt.text = giftCount+" Keys added Successfully";
				AlertPopUp.mee.showStoreAletPop();

            PlayerPrefs.SetInt(GameEnums.Keys, keys);
            if (InitializeParseUser.mee)
                InitializeParseUser.mee.saveUserDataToParse(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys));

            IsFBPopupOpened = false;
            RequestPopup.GetComponentInChildren<ClosePopup> ().DestroyThis ();
        }
    }

    /// <summary>
    /// Deletes one request by its id on the server; no callback is passed.
    /// </summary>
    void DeleteRequest(string requestID)
    {
        FB.API(requestID, Facebook.HttpMethod.DELETE, null, formData);
    }

    /// <summary>
    /// Ids go into RemovedRequestIDS before each delete, so counts and popups hide those requests
    /// even while the server is still deleting them.
    /// </summary>
    void DeleteRequest(string[] requestIDs)
    {
        if (RemovedRequestIDS == null)
            RemovedRequestIDS = new List<string>();
        foreach (var item in requestIDs)
        {
            RemovedRequestIDS.Add(item);
            DeleteRequest(item);
        }
        RefreshRequests();
        updateFBMessagesText();
    }

    /// <summary>
    /// Close listeners always run first. The dialog's JSON reply then holds either "cancelled" or a
    /// "request" id.
    /// </summary>
    void appRequestCallback(FBResult result)
    {
        Util.Log("appRequestCallback");
        ClosePopupEvent();
        if (result != null)
        {
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Util.Log("Request cancelled");
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                Util.Log("Request sent");
            }
        }
    }
    /// <summary>
    /// Close listeners always run first, so the request popup closes either way. Only a reply with
    /// a "request" id counts as sent, and that deletes the answered requests and refreshes them.
    /// </summary>
    void lifeSentCallback(FBResult result)
    {
        CloseRequestPopupEvent();
        if (result != null)
        {
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Util.Log("could not send life");
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                DeleteRequest(SendRequestIds.ToArray());
                RequestPopup.GetComponentInChildren<ClosePopup>().DestroyThis();
                Util.Log("Life sent");
            }
        }
    }
	/// <summary>
	/// Stores the texture as the game state's friend picture.
	/// </summary>
	public static void FriendPictureCallback(Texture texture)
	{
		GameStateManager.FriendTexture = texture;
	}
	
	/// <summary>
	/// Waits until the download completes, then passes its texture to the callback.
	/// </summary>
	IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
	{
		WWW www = new WWW(url);
		yield return www;
		
		callback(www.texture);
	}

	/// <summary>
	/// Loads in two steps: a Graph call returns JSON holding the real picture address, then that
	/// address is downloaded. On a Graph error the callback never runs, so callers see no result,
	/// not a null texture.
	/// </summary>
	void LoadPictureAPI(string url, LoadPictureCallback callback)
	{
		FB.API(url, Facebook.HttpMethod.GET, result => {
			if (result.Error != null)
			{
				Util.LogError(result.Error);
				return;
			}
			
			url = Util.DeserializePictureURLString(result.Text);
			StartCoroutine(LoadPictureEnumerator(url, callback));
		});
	}
	
	/// <summary>
	/// Skips the Graph lookup and downloads the given address directly.
	/// </summary>
	void LoadPictureURL(string url, LoadPictureCallback callback)
	{
		StartCoroutine(LoadPictureEnumerator(url, callback));
	}
}
