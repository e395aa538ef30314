// Stand-in for the Play Games plug-in's real-time multiplayer events; GPGMultiplayer raises them.
using System;

#pragma warning disable 0067
public static class GPGMultiplayerManager
{
	public static event Action<string> onInvitationReceivedEvent;
	/// <summary>
	/// Nothing in this stub raises onInvitationRemovedEvent, onWaitingRoomCompletedEvent,
	/// onRoomConnectedEvent, onDisconnectedFromRoomEvent, onPeerInvitedToRoomEvent,
	/// onRoomAutoMatchingEvent or onRoomConnectingEvent, because no raise method exists for them;
	/// the plug-in fires them from its native callbacks.
	/// </summary>
	public static event Action<string> onInvitationRemovedEvent;
	public static event Action<bool> onWaitingRoomCompletedEvent;
	public static event Action<bool> onInvitationInboxCompletedEvent;
	public static event Action<bool> onInvitePlayersCompletedEvent;
	public static event Action<GPGRoom, GPGRoomUpdateStatus> onJoinedRoomEvent;
	public static event Action onLeftRoomEvent;
	public static event Action<GPGRoom, GPGRoomUpdateStatus> onRoomConnectedEvent;
	public static event Action<GPGRoom, GPGRoomUpdateStatus> onRoomCreatedEvent;
	public static event Action onDisconnectedFromRoomEvent;
	public static event Action<string> onP2PDisconnectedEvent;
	public static event Action<string> onPeerDeclinedEvent;
	public static event Action<string> onPeerInvitedToRoomEvent;
	public static event Action<string> onPeerJoinedEvent;
	public static event Action<string> onPeerLeftEvent;
	public static event Action<string> onPeerDisconnectedEvent;
	public static event Action<GPGRoom> onRoomAutoMatchingEvent;
	public static event Action<GPGRoom> onRoomConnectingEvent;
	public static event Action<string> onPeerConnectedEvent;
	public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;
	public static event Action onConnectedToRoomEvent;

	internal static void raiseInvitationReceived(string invitationId) { if (onInvitationReceivedEvent != null) onInvitationReceivedEvent(invitationId); }
	internal static void raiseInvitationInboxCompleted(bool ok) { if (onInvitationInboxCompletedEvent != null) onInvitationInboxCompletedEvent(ok); }
	internal static void raiseInvitePlayersCompleted(bool ok) { if (onInvitePlayersCompletedEvent != null) onInvitePlayersCompletedEvent(ok); }
	/// <summary>
	/// Every room update here carries GPGRoomUpdateStatus.OK, the enum's only value, where the
	/// plug-in passes the status the service reported.
	/// </summary>
	internal static void raiseJoinedRoom(GPGRoom room) { if (onJoinedRoomEvent != null) onJoinedRoomEvent(room, GPGRoomUpdateStatus.OK); }
	internal static void raiseLeftRoom() { if (onLeftRoomEvent != null) onLeftRoomEvent(); }
	internal static void raiseRoomCreated(GPGRoom room) { if (onRoomCreatedEvent != null) onRoomCreatedEvent(room, GPGRoomUpdateStatus.OK); }
	internal static void raiseP2PDisconnected(string id) { if (onP2PDisconnectedEvent != null) onP2PDisconnectedEvent(id); }
	internal static void raisePeerDeclined(string id) { if (onPeerDeclinedEvent != null) onPeerDeclinedEvent(id); }
	internal static void raisePeerJoined(string id) { if (onPeerJoinedEvent != null) onPeerJoinedEvent(id); }
	internal static void raisePeerLeft(string id) { if (onPeerLeftEvent != null) onPeerLeftEvent(id); }
	internal static void raisePeerDisconnected(string id) { if (onPeerDisconnectedEvent != null) onPeerDisconnectedEvent(id); }
	internal static void raisePeerConnected(string id) { if (onPeerConnectedEvent != null) onPeerConnectedEvent(id); }
	internal static void raiseMessageReceived(string senderId, byte[] message) { if (onRealTimeMessageReceivedEvent != null) onRealTimeMessageReceivedEvent(senderId, message); }
	internal static void raiseConnectedToRoom() { if (onConnectedToRoomEvent != null) onConnectedToRoomEvent(); }

	public static void ResetStandIn()
	{
		onInvitationReceivedEvent = null;
		onInvitationRemovedEvent = null;
		onWaitingRoomCompletedEvent = null;
		onInvitationInboxCompletedEvent = null;
		onInvitePlayersCompletedEvent = null;
		onJoinedRoomEvent = null;
		onLeftRoomEvent = null;
		onRoomConnectedEvent = null;
		onRoomCreatedEvent = null;
		onDisconnectedFromRoomEvent = null;
		onP2PDisconnectedEvent = null;
		onPeerDeclinedEvent = null;
		onPeerInvitedToRoomEvent = null;
		onPeerJoinedEvent = null;
		onPeerLeftEvent = null;
		onPeerDisconnectedEvent = null;
		onRoomAutoMatchingEvent = null;
		onRoomConnectingEvent = null;
		onPeerConnectedEvent = null;
		onRealTimeMessageReceivedEvent = null;
		onConnectedToRoomEvent = null;
	}
}
#pragma warning restore 0067
