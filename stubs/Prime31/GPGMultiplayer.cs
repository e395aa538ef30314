// Stand-in for the Play Games plug-in's real-time multiplayer: an in-memory room service whose
// peers, invitations and incoming messages are supplied by the host.
using System.Collections.Generic;
using UnityEngine;

public enum GPGRoomUpdateStatus
{
	OK
}

public class GPGRoom
{
	public string creatorId;
}

public class GPGMultiplayerParticipant
{
	public string participantId;
	public string displayName;
	public string iconImageUrl;
	public bool isConnectedToRoom;
}

public static class GPGMultiplayer
{
	class Invitation
	{
		public string id;
		public string inviterId;
		public string inviterName;
	}

	static GPGRoom room;
	static readonly List<GPGMultiplayerParticipant> participants = new List<GPGMultiplayerParticipant>();
	static readonly List<Invitation> invitations = new List<Invitation>();

	// Host: copies of the bytes the game sent to the room, in order.
	public static readonly List<byte[]> SentMessages = new List<byte[]>();

	static void openRoom(string creatorId)
	{
		room = new GPGRoom();
		room.creatorId = creatorId;
		participants.Clear();
	}

	// The room is created on the next frame; this player created it.
	public static void startQuickMatch(int minOpponents, int maxOpponents, long exclusiveBitmask, int variant)
	{
		Host.Later(() => {
			openRoom(getCurrentPlayerParticipantId());
			GPGMultiplayerManager.raiseRoomCreated(room);
			GPGMultiplayerManager.raiseConnectedToRoom();
		});
	}

	// The selector closes on the next frame with the players invited, and the room is created.
	public static void showPlayerSelector(int minOpponents, int maxOpponents, int variant)
	{
		Host.Later(() => {
			GPGMultiplayerManager.raiseInvitePlayersCompleted(true);
			openRoom(getCurrentPlayerParticipantId());
			GPGMultiplayerManager.raiseRoomCreated(room);
			GPGMultiplayerManager.raiseConnectedToRoom();
		});
	}

	// Accepts the oldest invitation the host added and joins its room (connected a frame later);
	// with none the inbox closes unsuccessfully.
	public static void showInvitationInbox()
	{
		Host.Later(() => {
			if (invitations.Count == 0)
			{
				GPGMultiplayerManager.raiseInvitationInboxCompleted(false);
				return;
			}
			Invitation inv = invitations[0];
			invitations.RemoveAt(0);
			openRoom(inv.inviterId);
			participants.Add(newPeer(inv.inviterId, inv.inviterName));
			GPGMultiplayerManager.raiseInvitationInboxCompleted(true);
			Host.Later(() => {
				if (room == null)
					return;
				GPGMultiplayerManager.raiseJoinedRoom(room);
				GPGMultiplayerManager.raiseConnectedToRoom();
			});
		});
	}

	public static void leaveRoom()
	{
		if (room == null)
			return;
		room = null;
		participants.Clear();
		Host.Later(() => GPGMultiplayerManager.raiseLeftRoom());
	}

	public static GPGRoom getRoom()
	{
		return room;
	}

	// The other players in the room.
	public static List<GPGMultiplayerParticipant> getParticipants()
	{
		return new List<GPGMultiplayerParticipant>(participants);
	}

	public static string getCurrentPlayerParticipantId()
	{
		return PlayGameServices.isSignedIn() ? PlayGameServices.LocalPlayerId : null;
	}

	public static void sendReliableRealtimeMessageToAll(byte[] message)
	{
		if (room != null)
			SentMessages.Add((byte[])message.Clone());
	}

	static GPGMultiplayerParticipant newPeer(string participantId, string displayName)
	{
		GPGMultiplayerParticipant p = new GPGMultiplayerParticipant();
		p.participantId = participantId;
		p.displayName = displayName;
		p.iconImageUrl = "";
		p.isConnectedToRoom = true;
		return p;
	}

	static GPGMultiplayerParticipant findPeer(string participantId)
	{
		foreach (GPGMultiplayerParticipant p in participants)
		{
			if (p.participantId == participantId)
				return p;
		}
		return null;
	}

	// Host API: these raise their events at once, on the calling (main) thread.

	// An invitation arrives for this player; showInvitationInbox accepts it.
	public static void HostAddInvitation(string invitationId, string inviterId, string inviterName)
	{
		Invitation inv = new Invitation();
		inv.id = invitationId;
		inv.inviterId = inviterId;
		inv.inviterName = inviterName;
		invitations.Add(inv);
		GPGMultiplayerManager.raiseInvitationReceived(invitationId);
	}

	// A peer joins the current room and connects.
	public static void HostAddPeer(string participantId, string displayName)
	{
		if (room == null)
			throw new System.InvalidOperationException("no room to join");
		participants.Add(newPeer(participantId, displayName));
		GPGMultiplayerManager.raisePeerJoined(participantId);
		GPGMultiplayerManager.raisePeerConnected(participantId);
	}

	// A peer's message reaches this player.
	public static void HostDeliverMessage(string senderParticipantId, byte[] message)
	{
		GPGMultiplayerManager.raiseMessageReceived(senderParticipantId, message);
	}

	public static void HostPeerLeft(string participantId)
	{
		GPGMultiplayerParticipant p = findPeer(participantId);
		if (p != null)
			participants.Remove(p);
		GPGMultiplayerManager.raisePeerLeft(participantId);
	}

	public static void HostPeerDisconnected(string participantId)
	{
		GPGMultiplayerParticipant p = findPeer(participantId);
		if (p != null)
			p.isConnectedToRoom = false;
		GPGMultiplayerManager.raisePeerDisconnected(participantId);
	}

	public static void HostP2PDisconnected(string participantId)
	{
		GPGMultiplayerParticipant p = findPeer(participantId);
		if (p != null)
			p.isConnectedToRoom = false;
		GPGMultiplayerManager.raiseP2PDisconnected(participantId);
	}

	public static void HostPeerDeclined(string participantId)
	{
		GPGMultiplayerManager.raisePeerDeclined(participantId);
	}

	public static void ResetStandIn()
	{
		room = null;
		participants.Clear();
		invitations.Clear();
		SentMessages.Clear();
	}
}
