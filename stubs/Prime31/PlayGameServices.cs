// Stand-in for the Play Games services plug-in: sign-in of the local player, leaderboards and
// achievements, kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGPlayerInfo
{
	public string name;
	public string avatarUrl;
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;

	internal static void raiseAuthenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null)
			authenticationSucceededEvent(playerId);
	}

	public static void ResetStandIn()
	{
		authenticationSucceededEvent = null;
	}
}

public static class PlayGameServices
{
	// Host: the player that authenticate signs in.
	public static string LocalPlayerId = "player1";
	public static string LocalPlayerName = "Player";
	public static string LocalPlayerAvatarUrl = "";

	// Host: what the game did.
	public static string AppId;
	public static readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
	public static readonly List<string> UnlockedAchievements = new List<string>();
	public static readonly List<string> ShownLeaderboards = new List<string>();
	public static int AchievementsShownCount;

	static bool signedIn;

	/// <summary>
	/// Only the app id is kept; the three flags change nothing here, while the plug-in passes them
	/// to its setup.
	/// </summary>
	public static void init(string appId, bool option1, bool option2, bool option3)
	{
		AppId = appId;
	}

	/// <summary>
	/// Does nothing, unlike the plug-in, which turns on its native logging.
	/// </summary>
	public static void enableDebugLog(bool enabled)
	{
	}

	// Sign-in completes on the next frame, as the service answers asynchronously.
	public static void authenticate()
	{
		// Sign-in here cannot fail or be declined, unlike the real service.
		Host.Later(() => {
			signedIn = true;
			GPGManager.raiseAuthenticationSucceeded(LocalPlayerId);
		});
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		GPGPlayerInfo info = new GPGPlayerInfo();
		if (signedIn)
		{
			info.name = LocalPlayerName;
			info.avatarUrl = LocalPlayerAvatarUrl;
		}
		return info;
	}

	public static void showLeaderboard(string leaderboardId)
	{
		if (signedIn)
			ShownLeaderboards.Add(leaderboardId);
	}

	public static void showAchievements()
	{
		if (signedIn)
			AchievementsShownCount++;
	}

	// Keeps the best score per board for the signed-in player.
	public static void submitScore(string leaderboardId, long score)
	{
		if (!signedIn)
			return;
		long best;
		if (!BestScores.TryGetValue(leaderboardId, out best) || score > best)
			BestScores[leaderboardId] = score;
	}

	public static void unlockAchievement(string achievementId, bool showNotification)
	{
		if (signedIn && !UnlockedAchievements.Contains(achievementId))
			UnlockedAchievements.Add(achievementId);
	}

	public static void ResetStandIn()
	{
		LocalPlayerId = "player1";
		LocalPlayerName = "Player";
		LocalPlayerAvatarUrl = "";
		AppId = null;
		BestScores.Clear();
		UnlockedAchievements.Clear();
		ShownLeaderboards.Clear();
		AchievementsShownCount = 0;
		signedIn = false;
	}
}
