/*
 * Runs one multiplayer race from joining a room to showing results, as a single instance that
 * other scripts reach through the static mee field. Peer messages arrive in
 * onRealTimeMessageReceivedEvent as UTF-8 text or as single-byte codes. Character and track
 * announcements fill allPlayersCharNamesDict until enough players are known, and then gotoInGame
 * starts the race. Ready codes fill readyStatusDict until everyone is ready, and sync messages
 * move opponent racers. A finish, either through FinishRace or through an incoming end message,
 * goes into checkIsGameEnd and UpdateMyRank. These rank racers by the z of their final positions,
 * broadcast the ranks and place racers on podium slots, while gotoGameMode and the restart methods
 * clear the shared dictionaries between matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class MironoMultiManager : MonoBehaviour {
	
	
	/// <summary>
	/// Set to the live instance in Start; other scripts and this class's own broadcasts go through
	/// it.
	/// </summary>
	public static MironoMultiManager mee;
	
	
	public enum GameState : int {
		SettingUp,
		Playing, 
		Finished, 
		SetupFailed, 
		Aborted,
		InRankingPage
	}
	

	
	/// <summary>
	/// Static, so it survives scene loads. Playing sends single-byte move codes to
	/// controllOpponents, and InRankingPage blocks further end messages and a second ranking pass.
	/// </summary>
	public static GameState MyGameState = GameState.SettingUp;
	
	public static bool isSinglePlayer = false;
	
	
	/// <summary>
	/// Copy of requiredPlayerstoStart taken in Start. gotoGameMode restores it, because an incoming
	/// character message can overwrite the static count.
	/// </summary>
	private int storedRequiredPlayersNo;
	public static int requiredPlayerstoStart = 4;
	
	public static string currentThemename = "1";
	public static bool  fromInvitation = false;
	public static string myGPlayID = string.Empty;
	public static bool isInRankingPage = false;
	
	private int mFinishRank;
	/// <summary>
	/// Final position per participant id; only its z is compared when ranking.
	/// </summary>
	private Dictionary<string, Vector3> mRacerScore = new Dictionary<string, Vector3>();
	/// <summary>
	/// Ids whose final position has been recorded. Its count, compared with the expected number of
	/// finishers, decides when the rankings are final.
	/// </summary>
	private HashSet<string> mGotFinalScore = new HashSet<string>();
	
	public Dictionary<string, bool> readyStatusDict = new Dictionary<string, bool>();
	
	public static GPGMultiplayerParticipant currentTempPlayer = new GPGMultiplayerParticipant();

	private string[] msgParts;
	private int tempcounter;

	/// <summary>
	/// Racer object per participant id, including the key 222 that the code uses for the computer
	/// opponent.
	/// </summary>
	public Dictionary<string, BasePlayerForMulti> allPlayersDict = new Dictionary<string, BasePlayerForMulti>();
	public Dictionary<string, string> allPlayersCharNamesDict = new Dictionary<string, string>();

	public bool gameReady;
	
	/// <summary>
	/// Final rank keyed by display name, or by Opponent for the computer player.
	/// </summary>
	public Dictionary<string, int> allRanks = new Dictionary<string, int>();


	private string msgStr = string.Empty;
	private byte[] msgBytes = Encoding.UTF8.GetBytes("Balagame");
	private byte[] rejoinpacket = new byte[1];
	private int levelNoMulti;
	public static string bikeToLoad = string.Empty;
	
	/// <summary>
	/// Saves the starting required count for gotoGameMode, sets the singleton and subscribes to the
	/// room, peer and message events.
	/// </summary>
	void Start () {
	
		storedRequiredPlayersNo = requiredPlayerstoStart ;
		
		Screen.sleepTimeout = -1; // keep screen on
		mee = this;
		
		GPGMultiplayerManager.onPeerConnectedEvent += onPeerConnectedEvent;		
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;		
		GPGMultiplayerManager.onConnectedToRoomEvent += onConnectedToRoomEvent;		
		
		print ("MironoMultiManager  arj ");
		
	}
	
	
	void Update () {
	
	}
	
	void onRealTimeMessageReceivedEvent(string senderParticipantId, byte[] message)
	{   
		
		// While racing, a single-byte move code drives the sender's racer first; the same message
		// still goes on through the text checks below.
		if(MyGameState == GameState.Playing)
		{
			controllOpponents(senderParticipantId, message);
		}
		
		
		msgStr = (string.Format (System.Text.Encoding.UTF8.GetString(message) , new object[0]));
		printMy.printMyResult("jalteria got MSG="+ msgStr);

		   // Character announcements have the form oppchar_character_level_required, so
		   // oppchar_bike2_3_4 gives character bike2, level 3 and a required player count of 4.
		   // Invited players send only the first two parts.
		   if(msgStr.Contains("oppchar_"))
		   {
				printMy.printMyResult("jalteria got character 2 ="+ msgStr);
				printMy.printMyResult("hi jalteria how 2 : "+ MyGameState);
				msgParts = msgStr.Split('_');
				Debug.Log ("balatm got oppchar =" + msgParts[1]);
				
				if(msgParts.Length > 3)
				{
					  printMy.printMyResult("arj temp "+ msgParts[3]);
					  int parsedRequired;
					  if(int.TryParse(msgParts[3], out parsedRequired))
					  {
						  requiredPlayerstoStart = parsedRequired;
					  }
				}
				
				printMy.printMyResult("hi jalteria how 1 : "+ MyGameState);
				// Character names of two characters or fewer are ignored, and no names are taken
				// once the race is running.
				if(MyGameState != GameState.Playing && msgParts[1].Length > 2)
				{
				  addCharNames(senderParticipantId, msgParts[1]);
				  printMy.printMyResult("jalteria test is 1");
				}
				
				int parsedLevel;
				// The level is kept both as a number and as the theme string, so 3 gives a
				// currentThemename of 3.
				if(msgParts.Length > 2 && int.TryParse(msgParts[2], out parsedLevel))
				{
					levelNoMulti = parsedLevel;
					currentThemename = msgParts[2];
					printMy.printMyResult("mirono you levelNoMulti is : "+levelNoMulti + "  currentThemename : "+currentThemename);
					printMy.printMyResult("balatm gotLevelNo = " + msgParts[2]+ levelNoMulti);
				}
				
		   }
		   else if (msgStr.Contains("gametheme_"))
		   {
		   }
		   else if(message[0] == 90 && !gameReady)
		   {
				Debug.Log("balatm got R");
				readyStatusDict[senderParticipantId] = true; 
				
				if(checkIsAllReady())
				{
				  gameReady = true;
				  
				  PopupManager.mee.hideAllPopups();
				  
				  Debug.Log("balatm wow all are ready in MiroNoManager..");
				  PopupManager.mee.run123AnimNowFun();
				}
		   }
		   else if(message[0] == 74)
		   {
			 printMy.printMyResult("balatmfi got J asking..");
			 
			 readyStatusDict = new Dictionary<string, bool>();
			 allPlayersDict = new Dictionary<string, BasePlayerForMulti>();
		   }
		   else if(msgStr.Contains("sync_") && gameReady )
		   {
			  msgParts = msgStr.Split('_');
			  int syncIndex;
			  if(msgParts.Length > 2 && allPlayersDict.ContainsKey(senderParticipantId) && int.TryParse(msgParts[2], out syncIndex))
			  {
			   allPlayersDict[senderParticipantId].transform.position = MironoUtils.getVector3(msgParts[1]);
			  
			   allPlayersDict[senderParticipantId].currentIndex = syncIndex;
			   Debug.Log("balatm got sync opponent.currentIndex=" + allPlayersDict[senderParticipantId].currentIndex);
			  }
		   }
		   else if(msgStr.Contains("end_") && MyGameState != GameState.InRankingPage)
		   {
			 gameReady = false;
			msgParts = msgStr.Split('_');
			
			foreach(String id in allPlayersDict.Keys)
			{
			  allPlayersDict[id].StopRun = true;
			  allPlayersDict[id].finishGameNew();
			}
			
			mee.tellToAll("end_" + allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString() ) ;
			 
			if(!mGotFinalScore.Contains(senderParticipantId))
			{
			  msgParts = msgStr.Split('_');
			  checkIsGameEnd(senderParticipantId, msgParts[1]);
			  
			   if(GPGMultiplayer.getCurrentPlayerParticipantId() != null)
			   {
				 checkIsGameEnd(GPGMultiplayer.getCurrentPlayerParticipantId(), allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString());
			   }
			}
		   }
		   else if(msgStr.Contains("rank_"))
		   {
			 msgParts = msgStr.Split('_');
			int rank;
			if(msgParts.Length > 1 && int.TryParse(msgParts[1], out rank) && rank >= 1 && rank <= SmoothFollowCs.mee.rankspos.Count())
			{
			  allRanks[getMyParticipant(senderParticipantId).displayName] = rank;
			  changePosBasedOnRank(rank, senderParticipantId);
			}
		   } 
	}
	
	
	/// <summary>
	/// Moves the matching racer and its myplayer one unit above podium slot rank minus one, so rank
	/// 2 uses rankspos[1].
	/// </summary>
	private void changePosBasedOnRank(int rank, string senderParticipantId)
	{
		 if(rank < 1 || rank > SmoothFollowCs.mee.rankspos.Count())
		 {
			 return;
		 }
		 foreach(String id in allPlayersDict.Keys)
		{
		  if(id == senderParticipantId)
		  {
			 MonoBehaviour.print("balutm setting AI player Pos");
			 allPlayersDict[id].transform.position = SmoothFollowCs.mee.rankspos[rank - 1].transform.position + new Vector3(0,1f,0);
			 allPlayersDict[id].myplayer.transform.position = SmoothFollowCs.mee.rankspos[rank - 1].transform.position + new Vector3(0,1f,0);
			 mute.isMuted = true;
		  }
		}
	}

	/// <summary>
	/// Records a participant's final position only once. The first record made while still Playing
	/// also ends the race locally and stops every racer. Each record reranks through UpdateMyRank,
	/// which publishes results once all expected finishers are in.
	/// </summary>
	public void checkIsGameEnd(string senderParticipantId, string finalPosition)
	{
		
		if(!mGotFinalScore.Contains(senderParticipantId))
		{
		   mRacerScore[senderParticipantId] = MironoUtils.getVector3(finalPosition);
		   Debug.Log(getMyParticipant(senderParticipantId).displayName+"balatm stored final score from="+mRacerScore[senderParticipantId].x);
		   
		   mGotFinalScore.Add(senderParticipantId);

		   printMy.printMyResult(mGotFinalScore.Count + " balatm check countt...");
		   UpdateMyRank();
		   
		   
		   if(MyGameState == GameState.Playing)
		   {
			   MyGameState = GameState.Finished;
			   foreach(String id in allPlayersDict.Keys)
			   {
				 allPlayersDict[id].StopRun = true;
				 allPlayersDict[id].finishGameNew();

			   }
			   UpdateMyRank();
		   }
		   
		}
		else
		{
			
		  // Repeats are expected, since every peer answers each end message with its own position.
		  Debug.LogWarning("balatm Received duplicate finish notification for " + senderParticipantId + mRacerScore[senderParticipantId]);
		  
		}
	}	
	
	/// <summary>
	/// True once as many ready flags are stored as players are required; with the computer opponent
	/// active it is always true.
	/// </summary>
	public bool checkIsAllReady()
	{	
		bool allReady = true;
		
		printMy.printMyResult("balatm checkIsAllReady= " + readyStatusDict.Count + " requiredplayers" + requiredPlayerstoStart);

		if(readyStatusDict.Count < requiredPlayerstoStart)
			allReady = false;
		
		foreach(String key in readyStatusDict.Keys)
		{
		   printMy.printMyResult("balatm checkIsAllReady Yes is" + getMyParticipant(key).displayName);
		}
		
		if(GameConfigs2015.isAIActivated)
		{
			MonoBehaviour.print("balutm checking all are isAIActivated true adn ready= truee");
			allReady = true;
		}
	
		return allReady;	
	}	
	
	
	/// <summary>
	/// Stores or overwrites a participant's character and starts the race once enough characters
	/// are known; it returns true only in that case.
	/// </summary>
	public bool addCharNames(string participantId, string charName)
	{
		allPlayersCharNamesDict[participantId] = charName;
		Debug.Log("balatm addCharName s " + charName);

	    if(checkIsAllCharNamesAreReady())
		{
			printMy.printMyResult("balatm got all characters="+charName);
			
			  PopupManager.mee.waitingPop.SetActive(false);
	          PopupManager.mee.waitingPopClose.SetActive(false);
			 
			  gotoInGame();
			  
			  printMy.printMyResult("this is syncing players Now 2");
			  return true;
		}

		return false;
	}
	
  /// <summary>
  /// Readiness depends only on how many names are stored compared with requiredPlayerstoStart; the
  /// loop just logs the names that match participants.
  /// </summary>
  private bool checkIsAllCharNamesAreReady()
	{	
		bool allReady = true;
		
		if(allPlayersCharNamesDict.Count < requiredPlayerstoStart)
			allReady = false;
		
		foreach(String key in allPlayersCharNamesDict.Keys)
		{
			if(allPlayersCharNamesDict[key] != null && allPlayersCharNamesDict[key].Length > 3)
			{
				foreach(GPGMultiplayerParticipant participant in GPGMultiplayer.getParticipants())
				{
					if(participant.participantId == key)
					{
						 Debug.Log("balatm MYNAME="+participant.displayName  + " myChar=" + allPlayersCharNamesDict[key]);
						 printMy.printMyResult("balatm MYNAME="+participant.displayName  + " myChar=" + allPlayersCharNamesDict[key]);
					}
				}
			}
		}
		Debug.Log("balatm checkIsAllCharNamesAreReady="+allReady + " gotnamesNo=" + allPlayersCharNamesDict.Count + " roomNo=" + GPGMultiplayer.getParticipants().Count);

		return allReady;	
	}		
	
	
	/// <summary>
	/// Searches the room's participants one by one. An unknown id gets currentTempPlayer, which
	/// onConnectedToRoomEvent fills with the local player's name and avatar.
	/// </summary>
	public static GPGMultiplayerParticipant getMyParticipant(string participantId)
	{
		foreach(GPGMultiplayerParticipant participant in GPGMultiplayer.getParticipants())
		{
			if(participant.participantId == participantId)
				return participant;
		}
		return currentTempPlayer;
	}	
	
	/// <summary>
	/// Returns the z of the recorded final position, or 0 when none is stored.
	/// </summary>
	public float GetRacerPosDistance(string participantId) 
   {
       if (mRacerScore.ContainsKey(participantId)) 
	   {
		      	 	        
          return mRacerScore[participantId].z;
       }
       return 0;
   }
   
   /// <summary>
   /// A first byte of 49 turns the sender's racer left, 50 turns it right, 51 makes it jump and 52
   /// makes it roll; other bytes, or a sender with no racer yet, do nothing.
   /// </summary>
   private void controllOpponents(string sender, byte[] message)
	{
		if(!allPlayersDict.ContainsKey(sender)) return;
		if(message[0] == 49)
		{
			if(allPlayersDict[sender] != null) allPlayersDict[sender].LeftTurn();
		}
		else if(message[0] == 50)
		{
			if(allPlayersDict[sender] != null) allPlayersDict[sender].RightTurn();
		}
		else if(message[0] == 51)
		{
			if(allPlayersDict[sender]!= null) allPlayersDict[sender].Jump();
		}
		else if(message[0] == 52)
		{
			if(allPlayersDict[sender]!= null) allPlayersDict[sender].Roll();
		}
	}

   
	/// <summary>
	/// Called when the local player finishes, and records its own position first. With the computer
	/// opponent it also records the opponent's position under 222 and ranks at once. Otherwise it
	/// ranks and broadcasts an end message so that peers report their positions.
	/// </summary>
	public void FinishRace()
	{
		mGotFinalScore.Add(GPGMultiplayer.getCurrentPlayerParticipantId());

		// The position goes through its text form, as received positions do, so both kinds are
		// parsed by the same getVector3.
		mRacerScore[GPGMultiplayer.getCurrentPlayerParticipantId()] = MironoUtils.getVector3(allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString()) ;
		
		MyGameState = GameState.Finished;
		
		if(GameConfigs2015.isAIActivated)
		{
			foreach(String id in allPlayersDict.Keys)
			{
			  allPlayersDict[id].StopRun = true;
			  allPlayersDict[id].finishGameNew();
			
			}
			
			mGotFinalScore.Add("222");
			mRacerScore["222"] = MironoUtils.getVector3(	allPlayersDict["222"].transform.position.ToString()) ;
			
			MonoBehaviour.print("balutm FinishRace with AI");
			UpdateMyRank();
		}
		else
		{
		  UpdateMyRank();
		  
		  mee.tellToAll("end_" + allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString() ) ;
		}
		
		
		printMy.printMyResult("balatmn final score sentToAll="+ allPlayersDict[GPGMultiplayer.getCurrentPlayerParticipantId()].transform.position.ToString() );
		
		foreach(String id in allPlayersDict.Keys)
		{
		  allPlayersDict[id].StopRun = true;
		}
	}
	
	
	/// <summary>
	/// The rank is one plus the number of recorded racers whose final z is greater. With a z of 120
	/// for this player against 150 and 90, the rank is 2, and equal z values share a rank.
	/// </summary>
	public void UpdateMyRank()
	{	
		MonoBehaviour.print("balutm UpdateMyRank");

		// The expected number of finishers is the participants reported as connected, plus one.
		int expectedFinishers = 0;
			
		foreach(GPGMultiplayerParticipant participant in GPGMultiplayer.getParticipants()) 
		{
		  if(participant.isConnectedToRoom)
		  {
			 printMy.printMyResult("jalteria status Player connected..::" + participant.displayName);
			 expectedFinishers ++;
		  }
		  else
		  {
			 printMy.printMyResult("jalteria status Player NOT connected..::" + participant.displayName); 
		  }
		}
		expectedFinishers++;

		if(mGotFinalScore.Count < expectedFinishers) mFinishRank = 0;
		
		float myprogress = GetRacerPosDistance(GPGMultiplayer.getCurrentPlayerParticipantId());
			
		int myRank = 1;
		foreach(string key in mRacerScore.Keys)
		{
		   if(GetRacerPosDistance(key) > myprogress) 
		   { 
			  Debug.Log("balatm my rank going down="+GetRacerPosDistance(key));
			  myRank++;
		   }
		}
		
		mFinishRank = myRank;
		
		// Runs only once, because entering InRankingPage keeps later calls from broadcasting or
		// placing racers again.
		if(mGotFinalScore.Count >= expectedFinishers && MyGameState != GameState.InRankingPage)
		{
		
		   MyGameState = GameState.InRankingPage;
		
		   printMy.printMyResult("balatm mGotFinalScore for all sendngtoall my rank="+ mFinishRank);
		   
		   // Peers get this rank as rank_n and store it the same way. Against the computer, the
		   // opponent takes 2 when the player ranks first and 1 otherwise.
		   if(!GameConfigs2015.isAIActivated)
		   {
			 printMy.printMyResult(getMyParticipant(GPGMultiplayer.getCurrentPlayerParticipantId()).displayName + " ....balatm checking all ranks=" + mGotFinalScore.Count + " >=" + expectedFinishers);
				
			 tellToAll("rank_" + mFinishRank);
			 printMy.printMyResult("balatm "+ getMyParticipant(GPGMultiplayer.getCurrentPlayerParticipantId()).displayName + " mGotFinalScore senttoall my rank="+ mFinishRank);
			 allRanks[getMyParticipant(GPGMultiplayer.getCurrentPlayerParticipantId()).displayName] = mFinishRank;
		   }	
		   else
		   {
			 MonoBehaviour.print("balutm setting Ranks for both=myRank=" + mFinishRank);
			 allRanks[PlayGameServices.getLocalPlayerInfo().name] = mFinishRank;			 
			 
			 if(mFinishRank == 1)
			 {
				   allRanks["Opponent"] = 2;
					changePosBasedOnRank(2, "222");
					MonoBehaviour.print("balutm setting Ranks for both=AIRank=" + 2);
			 } 
			 else
			 {
				 allRanks["Opponent"] = 1;
			 	changePosBasedOnRank(1, "222");
				MonoBehaviour.print("balutm setting Ranks for both=AIRank=" + 1);
			 }
		   }
		   
		   // mFinishRank starts at 1 and only grows, so the index mFinishRank - 1 is never
		   // negative.
		   LoopTrackCs.playerObj.GetComponent<PlyerMStright>().transform.position = SmoothFollowCs.mee.rankspos[mFinishRank - 1].transform.position + new Vector3(0,1,0);
		   LoopTrackCs.playerObj.GetComponent<PlyerMStright>().myplayer.transform.position = SmoothFollowCs.mee.rankspos[mFinishRank - 1].transform.position + new Vector3(0,1,0);

		   printMy.printMyResult("balatm gotallmGotFinalScore senttoall my rank="+ mFinishRank);
		   
		   if(!GameConfigs2015.isAIActivated)
		   {
			    // Only first place turns the end particle on. The lookup key depends on the mode:
			    // the display name in currentTempPlayer, or the local Play Games name.
			    if(allRanks[MironoMultiManager.currentTempPlayer.displayName] == 1)
				{
				  SmoothFollowCs.mee.endParticle.SetActive(true);
				}
				else
				{
				  SmoothFollowCs.mee.endParticle.SetActive(false);
				}
		   }
		   else
		   {
			   	if(allRanks[PlayGameServices.getLocalPlayerInfo().name] == 1)
				{
				  SmoothFollowCs.mee.endParticle.SetActive(true);
				}
				else
				{
				  SmoothFollowCs.mee.endParticle.SetActive(false);
				}
		   }
		   
		    // Invoke finds showAddInMulti by name, so renaming the method breaks this delayed
		    // call.
		    Invoke("showAddInMulti", 3f);
		   
		}
	}
	
	/// <summary>
	/// Opens the end page popup and positions it, three seconds after the results are final.
	/// </summary>
	void showAddInMulti()
	{
 	gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page);
 	gameConfigs.mee.setPoupPos(0.78f, 0.8f, 11);
 	PopupManager.mee.rematchPrefab.SetActive(true);
	printMy.printMyResult("balatmn add is cominggggggggggggggggggggg");
	
	
	}
   
   /// <summary>
   /// Sends the text as UTF-8 over the reliable channel to every peer; receivers decode it in
   /// onRealTimeMessageReceivedEvent.
   /// </summary>
   public void tellToAll(string message)
   {
	  msgBytes = Encoding.UTF8.GetBytes(message);
	   GPGMultiplayer.sendReliableRealtimeMessageToAll( msgBytes);
   }
   
	/// <summary>
	/// When a peer joins, this re-announces this player's character once it is known. Invited
	/// players send only the character, while others add the level and required count so the
	/// newcomer adopts them. Quick races always use level 3.
	/// </summary>
	private void onPeerConnectedEvent (string participantId) 
	{
		
		if(MultiSetup.multiplayerMode == "quickRun") 
		{
		   levelNoMulti = 3;
		   currentThemename = levelNoMulti.ToString();
		}
		
		string currentPlayerId = GPGMultiplayer.getCurrentPlayerParticipantId();
		if(currentPlayerId != null && allPlayersCharNamesDict.ContainsKey(currentPlayerId))
		{
			if(fromInvitation)
			{
			   tellToAll("oppchar_" + allPlayersCharNamesDict[currentPlayerId]);
			   printMy.printMyResult("jalteria have given replay 1");
			}
			else
			{
				printMy.printMyResult("balafinal creatorId" + GPGMultiplayer.getRoom().creatorId + "==" + GPGMultiplayer.getCurrentPlayerParticipantId());
				     tellToAll("oppchar_" + allPlayersCharNamesDict[currentPlayerId] + "_" + levelNoMulti + "_" + requiredPlayerstoStart);
				     printMy.printMyResult("jalteria have given replay 2");
			  
			}					   
		
		   Debug.Log("balatm toldmycharName "+ allPlayersCharNamesDict[currentPlayerId]+ " onPeerConnectedEvent: " + participantId + " currentPlayersno=" + GPGMultiplayer.getParticipants().Count);
		}
		
	}
   
   /// <summary>
   /// On joining from the character screen, the play button shows and non-invited players register
   /// their character. They then pick the level, which is 1 to 4 because Random.Range excludes the
   /// upper int bound, or 3 for quick races, and broadcast it.
   /// </summary>
   private void onConnectedToRoomEvent()
	{
	   if(characterSelTween.mee)
	   {
		 characterSelTween.mee.playOrBuy.SetActive(true);
	     PopupManager.mee.joiningRoom.SetActive(false);
		 
		 if(!fromInvitation) addCharNames(GPGMultiplayer.getCurrentPlayerParticipantId(), characterSelTween.charSelected);
		 printMy.printMyResult("jalteria test is 2");
		 
		  if(fromInvitation)
		  {
		      PopupManager.mee.blurBoard.SetActive(false);
		  }
		  else
		  {
				   printMy.printMyResult("balafinal creatorId" + GPGMultiplayer.getRoom().creatorId + "==" + GPGMultiplayer.getCurrentPlayerParticipantId());
				   if(MultiSetup.multiplayerMode != "quickRun")
				   {
					  levelNoMulti = UnityEngine.Random.Range(1, 5);
					  currentThemename = levelNoMulti.ToString();
					  
					  printMy.printMyResult(requiredPlayerstoStart + "balatm you must be sender111 lvlNo=" + levelNoMulti);
					  addCharNames(	GPGMultiplayer.getCurrentPlayerParticipantId(), characterSelTween.charSelected ); 
					  printMy.printMyResult("jalteria test is 3");
					  tellToAll("oppchar_" + bikeToLoad + "_"+ levelNoMulti + "_" + requiredPlayerstoStart);
					  printMy.printMyResult("jalteria have given replay 3");
				   }
				   else
				   {
					  levelNoMulti = 3;
					  currentThemename = levelNoMulti.ToString();
					  printMy.printMyResult(requiredPlayerstoStart + "balatm you must be sender222 lvlNo=" + levelNoMulti);
					  addCharNames(	GPGMultiplayer.getCurrentPlayerParticipantId(), characterSelTween.charSelected ); 
					  printMy.printMyResult("jalteria test is 5");
					  tellToAll("oppchar_" + bikeToLoad);
					  printMy.printMyResult("jalteria have given replay 4");
				   }
		  }
		  
	   }
	   
	   // Filled on every join, so getMyParticipant has the local name and avatar to hand back for
	   // unknown ids.
	   currentTempPlayer.displayName = PlayGameServices.getLocalPlayerInfo().name;
	   currentTempPlayer.iconImageUrl = PlayGameServices.getLocalPlayerInfo().avatarUrl;
	   myGPlayID = GPGMultiplayer.getCurrentPlayerParticipantId();
	   
	   Debug.Log("balamulti onConnectedToRoomEvent");
	}
	
	
	
	/// <summary>
	/// Leaves the match for the mode menu. It turns off the computer opponent, leaves any room and
	/// clears all per-match state, restoring the required count saved in Start.
	/// </summary>
	public void gotoGameMode()
	{
	  GPGSMultiplayerEventListener.mee.stopAPQuickRunInvoke(); 
	  GameConfigs2015.isAIActivated = false;
	  
	  gameReady = false;
	  fromInvitation = false;
	  MyGameState = GameState.SettingUp;
	  Application.LoadLevelAsync("selectYourGameMode");
	  
	  PopupManager.mee.showLoadingAnim();
	  
	  if(GPGMultiplayer.getRoom() != null)
      {
	    GPGMultiplayer.leaveRoom();
      }
	  
	  readyStatusDict = new Dictionary<string, bool>();
	  allPlayersCharNamesDict = new Dictionary<string, string>();
	  mGotFinalScore = new HashSet<string>();
	  mRacerScore = new Dictionary<string, Vector3>();
	  allRanks = new Dictionary<string, int>();
	  allPlayersDict = new Dictionary<string, BasePlayerForMulti>(); 
	  levelNoMulti = 0;
	  currentThemename = levelNoMulti.ToString();
	  GPGSMultiplayerEventListener.alreadyCheckingInvitation = false;
	  
	  requiredPlayerstoStart = storedRequiredPlayersNo;
	  MyGameState = GameState.SettingUp;
	  
	  
	  printMy.printMyResult("hi jalteria how");
	}
	
	/// <summary>
	/// Playing is set before the scene loads, so moves that arrive in the meantime go to
	/// controllOpponents. With the computer opponent, the local character and an AIPLAYER name
	/// numbered 1 to 10 under key 222 are registered here.
	/// </summary>
	public void gotoInGame()
	{
	  isInRankingPage = false;
	  MenuPage.isSinglePlayer = false;
	  MyGameState = GameState.Playing;
	  
	  Application.LoadLevelAsync("Game");
	  PopupManager.mee.showLoadingAnim();
	  
	  PopupManager.mee.hideAllPopups();
	  
	  PopupManager.mee.synicingplayerPop.SetActive(true);
	  PopupManager.mee.blurBoard.SetActive(true);
	  printMy.printMyResult("this is syncing players 3");

	  if(GameConfigs2015.isAIActivated)
	  {
		  MonoBehaviour.print("balutm gotoInGame syncing only for AI getCurrentPlayerParticipantId ID="+GPGMultiplayer.getCurrentPlayerParticipantId());
		  allPlayersCharNamesDict[GPGMultiplayer.getCurrentPlayerParticipantId()] = characterSelTween.charSelected;
		  allPlayersCharNamesDict["222"] = "AIPLAYER" + UnityEngine.Random.Range(1,11); 
	  }
	}
	
	public void gotoCharSel()
	{
	  Application.LoadLevelAsync("characterSelection");
	  PopupManager.mee.showLoadingAnim();
	}
	
	/// <summary>
	/// Ends the loading animation that the scene changes in this class start.
	/// </summary>
	public void allPagesStart()
	{
      PopupManager.mee.endLoadingAnim();
	}
	
    /// <summary>
    /// Replays with the same peers. It clears per-race state, reloads the race and sends the single
    /// byte 74 so that peers clear their state too.
    /// </summary>
    public void restartSameMatchClick()
	{
	 isInRankingPage = false;
	  
	  readyStatusDict = new Dictionary<string, bool>();
	  allRanks = new Dictionary<string, int>();
	  mGotFinalScore = new HashSet<string>();
	  mRacerScore = new Dictionary<string, Vector3>();
	  allPlayersDict = new Dictionary<string, BasePlayerForMulti>(); 
	  
	  gotoInGame();
	  printMy.printMyResult("this is syncing players Now 1");
	  
	  rejoinpacket[0] = 74;
	  GPGMultiplayer.sendReliableRealtimeMessageToAll(rejoinpacket);
	  
	   PopupManager.mee.synicingplayerPop.SetActive(true);
	  PopupManager.mee.blurBoard.SetActive(true);
	  printMy.printMyResult("this is syncing players 2");
	}
	
	/// <summary>
	/// Clears results and racers but keeps the ready flags, unlike restartSameMatchClick.
	/// </summary>
	private void restartSameMatchClick2()
	{
	 isInRankingPage = false;
	  allRanks = new Dictionary<string, int>();
	  mGotFinalScore = new HashSet<string>();
	  mRacerScore = new Dictionary<string, Vector3>();
	  allPlayersDict = new Dictionary<string, BasePlayerForMulti>(); 
	}
}
