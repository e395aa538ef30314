/*
 * Wires Play Games multiplayer callbacks to popups, menus and the race manager through static
 * flags and singletons. Invitations open the inbox, and accepting one leads to character
 * selection. Creating a quickRun room starts a ten-second timer that switches to an AI race unless
 * another participant joins first. Disconnects during a race either make this player leave the
 * room or refresh the local rank, and leaving the room either reports an error or continues into
 * the AI race.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Routes Play Game Services multiplayer callbacks to the menus, popups and race manager.
/// Subscriptions are made in Start and removed in OnDestroy, so the handlers stay attached while
/// this object is disabled.
/// </summary>
public class GPGSMultiplayerEventListener : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it points at the most recently started listener.
	/// </summary>
	public static GPGSMultiplayerEventListener mee;

	public byte[] byt = System.Text.Encoding.UTF8.GetBytes("Balagame");
	
	public static bool alreadyCheckingInvitation;      // when signing invitations want to check twice

	void Start() {
		mee = this;
		Debug.Log ("balamulti OnEnable");
		// Listen to all game-related events.
		GPGMultiplayerManager.onInvitationReceivedEvent += onInvitationReceivedEvent;
		GPGMultiplayerManager.onInvitationRemovedEvent += onInvitationRemovedEvent;

		GPGMultiplayerManager.onWaitingRoomCompletedEvent += onWaitingRoomCompletedEvent;
		GPGMultiplayerManager.onInvitationInboxCompletedEvent += onInvitationInboxCompletedEvent;
		GPGMultiplayerManager.onInvitePlayersCompletedEvent += onInvitePlayersCompletedEvent;

		GPGMultiplayerManager.onJoinedRoomEvent += onJoinedRoomEvent;
		GPGMultiplayerManager.onLeftRoomEvent += onLeftRoomEvent;
		GPGMultiplayerManager.onRoomConnectedEvent += onRoomConnectedEvent;
		GPGMultiplayerManager.onRoomCreatedEvent += onRoomCreatedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent += onDisconnectedFromRoomEvent;

		GPGMultiplayerManager.onP2PDisconnectedEvent += onP2PDisconnectedEvent;
		GPGMultiplayerManager.onPeerDeclinedEvent += onPeerDeclinedEvent;
		GPGMultiplayerManager.onPeerInvitedToRoomEvent += onPeerInvitedToRoomEvent;
		GPGMultiplayerManager.onPeerJoinedEvent += onPeerJoinedEvent;
		GPGMultiplayerManager.onPeerLeftEvent += onPeerLeftEvent;
		GPGMultiplayerManager.onPeerDisconnectedEvent += onPeerDisconnectedEvent;

		GPGMultiplayerManager.onRoomAutoMatchingEvent += onRoomAutoMatchingEvent;
		GPGMultiplayerManager.onRoomConnectingEvent += onRoomConnectingEvent;
	}
	
	/// <summary>
	/// A destroyed listener stops hearing the static multiplayer events.
	/// </summary>
	void OnDestroy() {
		Debug.Log ("balamulti OnDisable");
		// Remove all of the event listeners.
		GPGMultiplayerManager.onInvitationReceivedEvent -= onInvitationReceivedEvent;
		GPGMultiplayerManager.onInvitationRemovedEvent -= onInvitationRemovedEvent;

		GPGMultiplayerManager.onWaitingRoomCompletedEvent -= onWaitingRoomCompletedEvent;
		GPGMultiplayerManager.onInvitationInboxCompletedEvent -= onInvitationInboxCompletedEvent;
		GPGMultiplayerManager.onInvitePlayersCompletedEvent -= onInvitePlayersCompletedEvent;

		GPGMultiplayerManager.onJoinedRoomEvent -= onJoinedRoomEvent;
		GPGMultiplayerManager.onLeftRoomEvent -= onLeftRoomEvent;
		GPGMultiplayerManager.onRoomConnectedEvent -= onRoomConnectedEvent;
		GPGMultiplayerManager.onRoomCreatedEvent -= onRoomCreatedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;

		GPGMultiplayerManager.onP2PDisconnectedEvent -= onP2PDisconnectedEvent;
		GPGMultiplayerManager.onPeerDeclinedEvent -= onPeerDeclinedEvent;
		GPGMultiplayerManager.onPeerInvitedToRoomEvent -= onPeerInvitedToRoomEvent;
		GPGMultiplayerManager.onPeerJoinedEvent -= onPeerJoinedEvent;
		GPGMultiplayerManager.onPeerLeftEvent -= onPeerLeftEvent;
		GPGMultiplayerManager.onPeerDisconnectedEvent -= onPeerDisconnectedEvent;

		GPGMultiplayerManager.onRoomAutoMatchingEvent -= onRoomAutoMatchingEvent;
		GPGMultiplayerManager.onRoomConnectingEvent -= onRoomConnectingEvent;
	}

	
	private void onInvitationReceivedEvent (string invitationId)
	{
		// Opening the inbox sets multiplayerMode to "invitations", which replaces any earlier mode value.
		if (! alreadyCheckingInvitation) {
			Debug.Log("balamulti onInvitationReceivedEvent: " + invitationId);
			print ("balamulti jalteria u got invitation");
			MultiSetup.multiplayerMode = "invitations";
			// The inbox result comes back through onInvitationInboxCompletedEvent.
			GPGMultiplayer.showInvitationInbox ();
		}
	}
	
	/// <summary>
	/// Only logged; a removed invitation changes no state here.
	/// </summary>
	private void onInvitationRemovedEvent (string invitationId)
	{
		Debug.Log("balamulti onInvitationRemovedEvent: " + invitationId);
	}
	
	private void onWaitingRoomCompletedEvent (bool didSucceed)
	{
		Debug.Log ("balamulti onWaitingRoomCompletedEvent. didSucceed: " + didSucceed);
	}
	
	/// <summary>
	/// Both outcomes stop the loading animation and clear popups. Only success switches to
	/// multiplayer, marks the game as coming from an invitation, shows the joining popup over the
	/// blur and moves to character selection.
	/// </summary>
	private void onInvitationInboxCompletedEvent (bool didSucceed)
	{
		if (didSucceed) {
			PopupManager.mee.endLoadingAnim ();
			MenuPage.isSinglePlayer = false;
			MironoMultiManager.fromInvitation = true;
			PopupManager.mee.hideAllPopups ();
			// These two are turned on after the hideAllPopups call above.
			PopupManager.mee.joiningRoom.SetActive (true);
			PopupManager.mee.blurBoard.SetActive (true);
			MironoMultiManager.mee.gotoCharSel ();
			print ("jalteria accepted the invitation");
		}
		else {
			PopupManager.mee.endLoadingAnim ();
			PopupManager.mee.hideAllPopups ();
			print ("jalteria didnt accept the invitation");
		}
		
		Debug.Log ("balamulti onInvitationInboxCompletedEvent. didSucceed: " + didSucceed);
	}
	
	private void onInvitePlayersCompletedEvent (bool didSucceed)
	{
		// The loading animation ends whatever the outcome. Success leaves the waiting popup, its
		// close button and the blur showing, and failure clears every popup.
		PopupManager.mee.endLoadingAnim ();
		Debug.Log ("balamulti onInvitePlayersCompletedEvent. didSucceed: " + didSucceed);
		if (didSucceed) {
			PopupManager.mee.waitingPop.SetActive (true);
			PopupManager.mee.waitingPopClose.SetActive (true);
			PopupManager.mee.blurBoard.SetActive (true);
			print ("jalteria testing popup got waitingPop , waitingPopClose , blurBoard");
			// The analytics hit is sent only when an Analytics instance exists.
			if (Analytics.Instance){
				Analytics.gua.sendEventHit("pages","MultiPlayer Invited Friends",null,-1);
			}
		}

		else {
			PopupManager.mee.hideAllPopups ();
			print ("jalteria all popups hidden 4");
		}
	}
	
	/// <summary>
	/// Logs the participant count from GPGMultiplayer rather than the room object passed in.
	/// </summary>
	private void onJoinedRoomEvent (GPGRoom room,  GPGRoomUpdateStatus statusCode)
	{
		Debug.Log ("balamulti onJoinedRoomEvent. room: " + GPGMultiplayer.getParticipants().Count + ", statusCode: " + statusCode);
	}
	
	private void onLeftRoomEvent ()
	{
		// With isAIActivated set, as setAIPlayerNow does before leaving, leaving the room goes on
		// into the race. Otherwise the player is told they left.
		if (!GameConfigs2015.isAIActivated)
			PopupManager.mee.ErrorYouLeft(true);
		else {
			print ("balutm onLeftRoomEvent");
			MironoMultiManager.mee.gotoInGame ();
		}
	}

	/// <summary>
	/// Set true by onRoomCreatedEvent, and nothing in this class sets it back to false.
	/// </summary>
	public static bool iamCreator = false;
	private void onRoomConnectedEvent (GPGRoom room,  GPGRoomUpdateStatus statusCode)
	{
		Debug.Log ("balamulti onRoomConnectedEvent. room: " + room + ", statusCode: " + statusCode);
	}
	
	/// <summary>
	/// Any earlier AI timer is cancelled first so only one countdown runs per created room.
	/// iamCreator is set even when creation failed, but a failed room starts no AI timer.
	/// </summary>
	private void onRoomCreatedEvent (GPGRoom room,  GPGRoomUpdateStatus statusCode)
	{
		CancelInvoke ("setAIPlayerNow");
		iamCreator = true;
		if (GPGMultiplayer.getRoom () == null || statusCode != GPGRoomUpdateStatus.OK) {
			PopupManager.mee.hideAllPopups ();
			PopupManager.mee.ErrorYouLeft (true);
			print ("balatm RooM Errrorrrr=" + statusCode);
			return;
		}
		Debug.Log ("balamulti onRoomCreatedEvent. room: " + room + ", statusCode: " + statusCode);
		
		// Only quick races get the AI fallback, so rooms for other modes start no timer.
		if (MultiSetup.multiplayerMode == "quickRun") {
			// if 10 sec passed and still only one player , AI bot is active 
			print ("balutm started Time for 10 sec only.. bcoz quick race");
			// Cancelled by onPeerJoinedEvent when another participant joins, by
			// stopAPQuickRunInvoke, or by the next room creation.
			Invoke ("setAIPlayerNow", 10);
		}
	}
	/// <summary>
	/// Runs when the quick-race wait ends with nobody else joined. It flags AI mode and empties the
	/// character-name map, then leaves the room so that onLeftRoomEvent reads the flag and goes
	/// into the game.
	/// </summary>
	void setAIPlayerNow() {
		GameConfigs2015.isAIActivated = true;
		MironoMultiManager.mee.allPlayersCharNamesDict = new Dictionary<string, string> ();
		print ("balutm leaveRoom calling and activating AI player");

		// Leaving is skipped when there is no current room.
		if (GPGMultiplayer.getRoom () != null) {
			GPGMultiplayer.leaveRoom ();
		}
	}
	private void onDisconnectedFromRoomEvent ()
	{
		Debug.Log ("balamulti onDisconnectedFromRoomEvent");
	}
	
	/// <summary>
	/// Acts only during a race. It reports the lost participant, then either leaves the room when
	/// the id is this player's own or refreshes the local rank.
	/// </summary>
	private void onP2PDisconnectedEvent (string participantId)
	{
		Debug.Log ("balamulti onP2PDisconnectedEvent: " + participantId);
		if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing) {
			PopupManager.mee.ErrorSomeBodyLef (participantId);

			// The length check keeps a short or unset own id from counting as a match.
			if (MironoMultiManager.myGPlayID.Length > 3 && MironoMultiManager.myGPlayID == participantId) {
				if (GPGMultiplayer.getRoom () != null) {
					GPGMultiplayer.leaveRoom();
				}
			} else {
				MironoMultiManager.mee.UpdateMyRank();
			}
		}
	}
	
	/// <summary>
	/// A declined invitation ends loading, replaces every popup with the connection-fail popup over
	/// the blur, and returns to game-mode selection.
	/// </summary>
	private void onPeerDeclinedEvent (string participantId)
	{
		Debug.Log ("balamulti onPeerDeclinedEvent: " + participantId);
		print ("jalteria declined the offer");

		PopupManager.mee.endLoadingAnim ();
		PopupManager.mee.hideAllPopups ();
		PopupManager.mee.connectionFailPop.SetActive (true);
		PopupManager.mee.blurBoard.SetActive (true);
		MironoMultiManager.mee.gotoGameMode ();
	}
	
	private void onPeerInvitedToRoomEvent (string participantId)
	{
		Debug.Log ("balamulti onPeerInvitedToRoomEvent: " + participantId);
	}
	
	/// <summary>
	/// Any join by someone other than this player means a real opponent is present, so the pending
	/// AI switch is dropped.
	/// </summary>
	private void onPeerJoinedEvent (string participantId)
	{
		if (GPGMultiplayer.getCurrentPlayerParticipantId () != participantId) {     // means creator , doesnt have to cancel AI
			Debug.Log ("balutm somebody joined No need AI player..Cancle Invoke..");
			CancelInvoke ("setAIPlayerNow");
		}
		Debug.Log ("balamulti onPeerJoinedEvent1: " + participantId);
	}

	/// <summary>
	/// Lets other code cancel a pending quick-race AI switch without waiting for a room event.
	/// </summary>
	public void stopAPQuickRunInvoke() {
		CancelInvoke ("setAIPlayerNow");
	}
	
	/// <summary>
	/// Rank is refreshed only while racing, and departures outside a race are just logged.
	/// </summary>
	private void onPeerLeftEvent (string participantId)
	{
		Debug.Log ("balamulti onPeerLeftEvent: " + participantId);
		if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing) {
			MironoMultiManager.mee.UpdateMyRank();
		}
	}
	
	/// <summary>
	/// Uses the same own-id test as onP2PDisconnectedEvent, but it runs in any game state and shows
	/// no error popup.
	/// </summary>
	private void onPeerDisconnectedEvent (string participantId)
	{
		Debug.Log ("balamulti onPeerDisconnectedEvent: " + participantId);
		if (MironoMultiManager.myGPlayID.Length > 3 && MironoMultiManager.myGPlayID == participantId) {
			if (GPGMultiplayer.getRoom () != null) {
				GPGMultiplayer.leaveRoom();
			}
		}
		else{
			MironoMultiManager.mee.UpdateMyRank();
		}
	}
	
	private void onRoomAutoMatchingEvent (GPGRoom room)
	{
		Debug.Log ("balamulti onRoomAutoMatchingEvent: " + room);
	}
	
	private void onRoomConnectingEvent (GPGRoom room)
	{
		Debug.Log ("balamulti onRoomConnectingEvent: " + room);
	}

}
