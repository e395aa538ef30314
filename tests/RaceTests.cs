// Jobs 13 and 14: online races with friends, quick match or an invitation, and the computer rival.
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	const MironoMultiManager.GameState Playing = MironoMultiManager.GameState.Playing;

	static MironoMultiManager Race { get { return MironoMultiManager.mee; } }
	static PopupManager Popups { get { return PopupManager.mee; } }

	static void Say(string peer, string text)
	{
		GPGMultiplayer.HostDeliverMessage(peer, Encoding.UTF8.GetBytes(text));
	}

	static string Last()
	{
		return Encoding.UTF8.GetString(GPGMultiplayer.SentMessages.Last());
	}

	static bool Ranked()
	{
		return GPGMultiplayer.SentMessages.Any(m => Encoding.UTF8.GetString(m).StartsWith("rank_"));
	}

	static Vector3 Podium(int rank)
	{
		return SmoothFollowCs.mee.rankspos[rank - 1].position + Vector3.up;
	}

	// Signed in, from mode selection through character selection into a room with the peers, whose
	// characters are announced, and on into the race scene.
	static void ToRace(string button, params string[] peers)
	{
		PlayGameServices.authenticate();
		Host.Step();
		Host.Tap(GameObject.Find(button));
		Host.Step(2);
		Host.Tap(GameObject.Find("playOrBuys"));
		Host.Run(0.5f);
		foreach (string p in peers) GPGMultiplayer.HostAddPeer(p, p);
		foreach (string p in peers) Say(p, "oppchar_Player2");
		Host.Step(2);
	}

	// Every peer is ready after this player: the countdown runs and releases the racers.
	static void Countdown(params string[] peers)
	{
		Host.Run(2.1f);
		foreach (string p in peers) GPGMultiplayer.HostDeliverMessage(p, new byte[] { 90 });
		Host.RunUntil(() => !PlyerMStright.playerStraight.StopRun, 6);
	}

	[Fact]
	public void RaceWithAFriendRunsFromModeSelectionToThePodium()
	{
		RaceScenes.Start();
		// Not signed in: the tap signs in and GSConfig resumes the flow.
		Host.Tap(GameObject.Find("runWithFriends"));
		Host.Step(2);
		Assert.Equal("characterSelection", Application.loadedLevelName);
		Host.Tap(GameObject.Find("playOrBuys"));
		Host.Run(0.5f);
		Assert.True(Popups.waitingPop.activeSelf);

		GPGMultiplayer.HostAddPeer("bob", "Bob");
		Assert.Matches("^oppchar_Player1_[1-4]_2$", Last());
		Say("bob", "oppchar_Player2");
		Host.Step(2);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(Popups.synicingplayerPop.activeSelf);
		PlyerMStright me = (PlyerMStright)Race.allPlayersDict["player1"];
		Opponent bob = (Opponent)Race.allPlayersDict["bob"];

		// Ready after two seconds, then the peer's ready byte starts the 3-2-1.
		Host.Run(2.1f);
		Assert.Equal(new byte[] { 90 }, GPGMultiplayer.SentMessages.Last());
		GPGMultiplayer.HostDeliverMessage("bob", new byte[] { 90 });
		Assert.True(Popups.timerPop.activeSelf && !Popups.synicingplayerPop.activeSelf);
		Host.Run(3.5f);
		Assert.True(me.StopRun && bob.StopRun);
		Host.Run(0.5f);
		Assert.False(me.StopRun || bob.StopRun);

		// right, right (clamped), left, jump, roll; then a position
		foreach (byte move in new byte[] { 50, 50, 49, 51, 52 }) GPGMultiplayer.HostDeliverMessage("bob", new[] { move });
		Assert.Equal(1, bob.currentIndex);
		Assert.True(bob.anim.GetBool("Jump") && bob.anim.GetBool("Roll"));
		Host.Run(1);
		Say("bob", "sync_(22.0, 3.5, 40.0)_0");
		Assert.Equal(0, bob.currentIndex);
		Assert.Equal(40, bob.transform.position.z);

		// This player reaches TheEnd first.
		Host.RunUntil(() => MironoMultiManager.MyGameState != Playing, 6);
		Assert.Equal("end_" + me.transform.position, Last());
		Assert.InRange(me.transform.position.z, RaceScenes.EndZ - 3, RaceScenes.EndZ);
		Say("bob", "end_(11.0, 3.5, 250.0)");
		Assert.Equal("rank_1", Last());
		Assert.Equal(Podium(1), me.transform.position);
		Assert.True(SmoothFollowCs.mee.endParticle.activeSelf);
		Say("bob", "rank_2");
		Assert.Equal(Podium(2), bob.transform.position);
		Assert.False(Popups.rematchPrefab.activeSelf);
		Host.Run(3);
		Assert.Equal(new[] { gameConfigs.INGAME_page, gameConfigs.LEVELFAIL_page }, gameConfigs.RunPages);
		Assert.True(Popups.rematchPrefab.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void QuickRaceResumesAfterSignInAndRunsOnLevelThree()
	{
		RaceScenes.Start();
		Host.Tap(GameObject.Find("quickRun"));
		Host.Step(2);
		Assert.Equal("characterSelection", Application.loadedLevelName);
		Host.Tap(GameObject.Find("playOrBuys"));
		Host.Run(0.5f);
		Assert.True(Popups.waitingPop.activeSelf);
		Assert.Equal("3", MironoMultiManager.currentThemename);

		GPGMultiplayer.HostAddPeer("bob", "Bob");
		Assert.Equal("oppchar_Player1_3_2", Last());
		Host.Run(10);
		Assert.False(GameConfigs2015.isAIActivated);
		Say("bob", "oppchar_Player2_3_2");
		Host.Step(2);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.IsType<Opponent>(Race.allPlayersDict["bob"]);
		Assert.Equal("3", MironoMultiManager.currentThemename);
	}

	[Fact]
	public void ADestroyedListenerNoLongerAnswersInvitations()
	{
		RaceScenes.Start();
		PlayGameServices.authenticate();
		Object.Destroy(GPGSMultiplayerEventListener.mee);
		Host.Step();
		GPGMultiplayer.HostAddInvitation("inv1", "ann", "Ann");
		Host.Step(2);
		Assert.NotEqual("characterSelection", Application.loadedLevelName);
	}

	[Fact]
	public void AnAcceptedInvitationJoinsTheInvitersRace()
	{
		RaceScenes.Start();
		PlayGameServices.authenticate();
		Host.Step();
		GPGMultiplayer.HostAddInvitation("inv1", "ann", "Ann");
		Host.Step();
		Assert.Equal("characterSelection", Application.loadedLevelName);
		Assert.True(Popups.joiningRoom.activeSelf);
		Host.Step();
		Assert.False(Popups.joiningRoom.activeSelf);

		Say("ann", "oppchar_Player2_2_2");
		Assert.Equal(2, MironoMultiManager.requiredPlayerstoStart);
		Host.Tap(GameObject.Find("playOrBuys"));
		Host.Run(0.5f);
		Assert.Equal("oppchar_Player1", Encoding.UTF8.GetString(GPGMultiplayer.SentMessages[0]));
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("2", MironoMultiManager.currentThemename);
		Assert.IsType<PlyerMStright>(Race.allPlayersDict["player1"]);
		Assert.IsType<Opponent>(Race.allPlayersDict["ann"]);
	}

	[Fact]
	public void RanksCountOnlyFartherFinishersAndWaitForEveryPlayerStillConnected()
	{
		RaceScenes.Start();
		ToRace("runWithFriends4", "b", "c", "d");
		Assert.Equal("Game", Application.loadedLevelName);
		Countdown("b", "c", "d");
		Host.Run(1);

		// b ahead, c level with this player, d drops out: rank 2 once d is no longer awaited.
		Say("b", "end_(0.0, 3.5, 900.0)");
		string mine = Last().Substring(4);
		Assert.NotEqual(Playing, MironoMultiManager.MyGameState);
		Assert.True(Race.allPlayersDict.Values.All(r => r.StopRun));
		Say("c", "end_" + mine);
		Assert.False(Ranked());
		GPGMultiplayer.HostPeerDisconnected("d");
		Assert.Equal("rank_2", Last());
		Assert.Equal(2, Race.allRanks["Player"]);
		Assert.Equal(Podium(2), PlyerMStright.playerStraight.transform.position);
	}

	[Fact]
	public void APeerLeavingMidRaceIsNotAwaitedAndLosingOwnLinkReturnsToModeSelection()
	{
		RaceScenes.Start();
		ToRace("runWithFriends", "bob");
		Countdown("bob");
		GPGMultiplayer.HostPeerLeft("bob");
		Host.RunUntil(() => Ranked(), 6);
		Assert.Equal(1, Race.allRanks["Player"]);

		// The HUD's replay button, then a new race in which this player's own link drops.
		Host.TapGui(540, 640);
		Assert.Equal("selectYourGameMode", Application.loadedLevelName);
		Assert.Null(GPGMultiplayer.getRoom());
		Host.Tap(GameObject.Find("runWithFriends"));
		Host.Step(2);
		Host.Tap(GameObject.Find("playOrBuys"));
		Host.Run(0.5f);
		GPGMultiplayer.HostAddPeer("bob", "bob");
		Say("bob", "oppchar_Player2");
		Host.Step(2);
		Assert.Equal("Game", Application.loadedLevelName);
		Host.Run(1);
		GPGMultiplayer.HostP2PDisconnected("player1");
		Host.Step();
		Assert.True(Popups.connectionFailPop.activeSelf);
		Assert.Equal("selectYourGameMode", Application.loadedLevelName);
		Assert.Equal(MironoMultiManager.GameState.SettingUp, MironoMultiManager.MyGameState);
	}

	[Fact]
	public void AFallInTheRaceRestartsOnceAtTheCheckpoint()
	{
		RaceScenes.Start();
		ToRace("runWithFriends", "bob");
		Countdown("bob");
		Host.Run(0.5f);
		PlyerMStright me = PlyerMStright.playerStraight;
		me.transform.position = new Vector3(0, -10, me.transform.position.z);
		Host.Run(0.5f);
		Assert.Equal(new[] { "pos_(0.0, 1.0, 10.0)_1" }, GPGMultiplayer.SentMessages.Select(Encoding.UTF8.GetString).Where(m => m.StartsWith("pos_")));
		Assert.True(me.transform.position.z > 20);
	}

	[Fact]
	public void RematchYesRacesAgainAndNoLeavesTheRoom()
	{
		RaceScenes.Start();
		ToRace("runWithFriends", "bob");
		Countdown("bob");
		Say("bob", "end_(0.0, 3.5, 900.0)");
		Assert.Equal("rank_2", Last());
		Host.Run(3);
		Host.Tap(Popups.rematchPopYes.gameObject);
		Host.Step();
		Assert.False(Popups.rematchPrefab.activeSelf);
		Assert.Equal(Playing, MironoMultiManager.MyGameState);
		Assert.Contains(GPGMultiplayer.SentMessages, m => m.SequenceEqual(new byte[] { 74 }));
		BasePlayerForMulti me = Race.allPlayersDict["player1"], bob = Race.allPlayersDict["bob"];
		Assert.True(me.StopRun && bob.StopRun);
		Countdown("bob");
		Assert.False(bob.StopRun);

		// The second race ends and ranks on its own results: bob, behind this time, is awaited.
		Host.RunUntil(() => MironoMultiManager.MyGameState != Playing, 6);
		Assert.Equal("end_" + me.transform.position, Last());
		Say("bob", "end_(0.0, 3.5, 100.0)");
		Assert.Equal("rank_1", Last());
		Assert.Equal(Podium(1), me.transform.position);
		Host.RunUntil(() => Popups.rematchPrefab.activeSelf, 10);
		Host.Tap(Popups.rematchPopNo.gameObject);
		Assert.False(Popups.rematchPrefab.activeSelf);
		Assert.Null(GPGMultiplayer.getRoom());
	}

	[Fact]
	public void AQuickRaceNobodyJoinsIsRunAgainstTheComputerRival()
	{
		RaceScenes.Start();
		Host.Scene("Game", RaceScenes.RivalCourse);
		ToRace("quickRun");
		Host.Run(9);
		Assert.Equal("characterSelection", Application.loadedLevelName);
		Host.Run(1);
		Assert.Null(GPGMultiplayer.getRoom());
		Assert.Equal("Game", Application.loadedLevelName);
		AIPlayerController rival = (AIPlayerController)Race.allPlayersDict["222"];

		Host.RunUntil(() => !PlyerMStright.playerStraight.StopRun, 8);
		Assert.False(rival.StopRun);
		// The player keeps to the left lane; the rival jumps the obstacle at z 150 and turns right
		// where the left and middle lanes have no ground (z 235 to 265).
		Host.Swipe(-300, 0);
		float highest = 0;
		Host.RunUntil(() => {
			if (rival.transform.position.z > 145 && rival.transform.position.z < 155) highest = Mathf.Max(highest, rival.myplayer.transform.position.y);
			return rival.transform.position.z > 200;
		}, 4);
		Assert.True(highest > 3);
		Assert.Equal(1, rival.currentIndex);
		Host.RunUntil(() => rival.transform.position.z > 270, 2);
		Assert.Equal(2, rival.currentIndex);

		Host.RunUntil(() => MironoMultiManager.MyGameState != Playing, 3);
		Assert.Equal(2, Race.allRanks["Player"]);
		Assert.Equal(1, Race.allRanks["Opponent"]);
		Assert.Equal(Podium(1), rival.transform.position);
		Assert.Equal(Podium(2), PlyerMStright.playerStraight.transform.position);
		Assert.Empty(Host.Errors);
	}
}
