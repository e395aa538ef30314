// Jobs 2 to 6: pickups, fall and continue, pause, tutorial hints, game over.
using System.Linq;
using UnityEngine;
using Xunit;

public class SinglePlayerTests : GameTest
{
	/// <summary>
	/// Places an object at x 0 and height 1, in the lane the runner starts in (index 1), so it is
	/// met without any swipe.
	/// </summary>
	static Vector3 Lane1(float z) { return new Vector3(0, 1, z); }

	[Fact]
	public void PickupsTakeEffectCoinSetsComeBackAndObstaclesMoveOn()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		GameObject moving = null;
		// The pickups sit in the start lane in the order the asserts check them. The doubler at z
		// 30 comes before the coin set at z 60, the mystery box, key and magnet before z 115, and
		// the swim trigger, swim and booster lie between 250 and 330.
		PlyerMStright p = SinglePlayerScenes.Start(() =>
		{
			GameScene.Pickup("CoinDoubler", null, Lane1(30));
			GameScene.Pickup("Mysterybox", null, Lane1(45));
			GameScene.Pickup("Key", null, Lane1(95));
			GameScene.Pickup("Magnet", null, Lane1(105));
			GameScene.CoinSet(-11, 200, 3);
			GameScene.Pickup("SwimTrigger", null, Lane1(260));
			GameScene.Pickup("Swim", null, Lane1(290));
			GameScene.Pickup("Booster", null, Lane1(330));
			// The obstacle shuttles between waypoints at z 50 and 58 at speed 4, so one second in
			// it sits near 50 + 4 = 54.
			moving = GameScene.Obj("movingObstacle", null, new Vector3(-11, 1, 50));
			MovingObstacle m = moving.AddComponent<MovingObstacle>();
			m.waypoints = new[] { GameScene.Obj("a", null, new Vector3(-11, 1, 50)).transform, GameScene.Obj("b", null, new Vector3(-11, 1, 58)).transform };
			m.speed = 4;
			m.loop = true;
		});
		Gui_PlayArea gui = Gui_PlayArea.gui;
		// The coin set at z 60 is checked twice: its coins are hidden once taken, then active
		// again once the runner is past z 250.
		GameObject firstSet = GameObject.FindObjectsOfType<coinsVisibleCheck>().First(c => c.transform.position.z == 60).gameObject;
		GameObject obstacle = GameObject.FindGameObjectWithTag("Obstacle");

		Host.Run(1);
		Assert.InRange(moving.transform.position.z, 53, 55);
		Host.RunUntil(() => p.transform.position.z > 115, 2);
		// Five doubled coins of the set at z 60 and the mystery box's 1000.
		Assert.Equal(1010, gui.Coins);
		Assert.Equal("1010", gui.coinsTxt.text);
		// One key from the Key pickup at z 95.
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.True(PlyerMStright.magnetEnabled);
		// Skip(1) drops the set's own transform, which GetComponentsInChildren returns first, so
		// only the coins are checked.
		Assert.All(firstSet.GetComponentsInChildren<Transform>(true).Skip(1), t => Assert.False(t.gameObject.activeSelf));

		Host.RunUntil(() => p.transform.position.z > 250, 3);
		// The magnet pulled in the sets of the other lanes (5 at x 11, 3 at x -11), doubled.
		Assert.Equal(1026, gui.Coins);
		Assert.All(firstSet.GetComponentsInChildren<Transform>(true).Skip(1), t => Assert.True(t.gameObject.activeSelf));
		// With looping on, the obstacle keeps moving between its two waypoints, so it stays within
		// about z 50 to 56.
		Assert.InRange(moving.transform.position.z, 50, 56);

		Host.RunUntil(() => p.transform.position.z > 300, 1);
		// Past the swim pickups the runner is in theme 15, at velocity 40, with the Roll animation
		// flag on.
		Assert.Equal(15, LoopTrackCs.randomTheme);
		Assert.Equal(40, p.PlayerVelocity);
		Assert.True(p.anim.GetBool("Roll"));

		Host.RunUntil(() => p.transform.position.z > 560, 5);
		Assert.True(PlyerMStright.boosterEnabled);
		// The booster at z 330 doubles the velocity to 80 and lifts the runner's model above 20.
		Assert.Equal(80, p.PlayerVelocity);
		Assert.True(p.myplayer.transform.localPosition.y > 20);
		Assert.True(LoopTrackCs.looptrackCs.track1.themes[15].activeSelf);
		Assert.True(LoopTrackCs.looptrackCs.track2.themes[18].activeSelf);
		Assert.False(p.StopRun);
		// The tagged obstacle has been moved more than 300 ahead of the runner instead of being
		// hit.
		Assert.True(obstacle.transform.position.z > p.transform.position.z + 300);

		// The flight ends after 16 s and the runner comes down onto the track at its old pace.
		Object.Destroy(obstacle);
		Host.RunUntil(() => !PlyerMStright.boosterEnabled, 17);
		Assert.Equal(40, p.PlayerVelocity);
		Host.Run(2);
		// Two seconds after the flight the runner is grounded near y 1 and still running.
		Assert.True(p.isGround);
		Assert.False(p.StopRun);
		Assert.InRange(p.myplayer.transform.position.y, 0.9f, 1.1f);
		// No error logged from a trigger handler during the whole run.
		Assert.DoesNotContain(Host.Errors, e => e.Contains("OnTriggerEnter"));
	}

	[Fact]
	public void TheLastRandomThemeStepsBackInsideTheRandomThemes()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		SinglePlayerScenes.Start();
		// Forcing the theme index to 16 and waiting for the next change shows it goes back to 12.
		LoopTrackCs.randomTheme = 16;
		Host.RunUntil(() => LoopTrackCs.randomTheme != 16, 10);
		Assert.Equal(12, LoopTrackCs.randomTheme);
	}

	[Fact]
	public void CollectiblesAreCountedWhileMissionsAreOn()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		// Missions are turned on and the level data is loaded from the Resources text asset, so
		// missionsScript has a mission to count against.
		missionsScript.missionsEnabled = true;
		InitializeParseUser.xmlText = ((TextAsset)Resources.Load("RunRun2LevelData")).text;
		string[] kinds = { "Fruit", "Hat", "Ball", "Dice", "Trophy", "Umbrella", "Star", "Mysterybox" };
		PlyerMStright p = SinglePlayerScenes.Start(() =>
		{
			// Eight pickups 12 apart, from z 100 to 100 + 7 × 12 = 184, all before the z 200 the
			// test waits for.
			for (int i = 0; i < kinds.Length; i++) GameScene.Pickup(kinds[i], null, Lane1(100 + i * 12));
		});
		int count = missionsScript.mee.currentCount;
		Host.RunUntil(() => p.transform.position.z > 200, 6);
		// The counters are in the same order as the pickup kinds, and each should read 1.
		string[] keys = { GameEnums.Fruits, GameEnums.Hats, GameEnums.Balls, GameEnums.Dice, GameEnums.Trophies, GameEnums.Umbrells, GameEnums.collectableStars, GameEnums.MysteryBoxes };
		Assert.All(keys, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));
		// Mission 1 asks for balls.
		Assert.Equal(count - 1, missionsScript.mee.currentCount);
		// Without the doubler, the five coins of the set at z 60 add 5 to the mystery box's 1000.
		Assert.Equal(1005, Gui_PlayArea.gui.Coins);
	}

	[Fact]
	public void AFallSpendsAKeyOnATapAndRestartsAtTheCheckpointWithAShield()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		// Two keys, so the fall can be continued and one key is left to check.
		PlayerPrefs.SetInt(GameEnums.Keys, 2);
		PlyerMStright p = SinglePlayerScenes.Start();
		Gui_PlayArea gui = Gui_PlayArea.gui;
		// Nothing is placed, so the runner stops at the obstacle near z 400.
		Host.RunUntil(() => p.StopRun, 8);
		Assert.InRange(p.transform.position.z, 390, 401);
		// One more step shows the continue popup, whose countdown starts at 5.
		Host.Step();
		Assert.True(gui.LifesPop.activeSelf);
		Assert.Equal("5", gui.keysTimeTxt.text);
		Assert.Equal("2", gui.keysTxt.text);
		Host.Run(1.1f);
		Assert.Equal("4", gui.keysTimeTxt.text);

		// A second tap before the restart spends no second key.
		SinglePlayerScenes.TapUi("Lifesbg");
		SinglePlayerScenes.TapUi("Lifesbg");
		Host.Run(0.6f);
		// The two taps spend one key in all: 2 becomes 1.
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.False(gui.LifesPop.activeSelf);
		// The checkpoint at the start of the second track group.
		Assert.Equal(0, p.myplayer.transform.position.x);
		Assert.Equal(GameScene.TrackLength + 10, p.transform.position.z);
		// After the restart the wait text counts down from "Wait" to "3", and the runner stays
		// stopped until it ends.
		Assert.Equal("Wait", gui.waitText.text);
		Host.Run(0.5f);
		Assert.Equal("3", gui.waitText.text);
		Assert.True(p.StopRun);
		Host.RunUntil(() => !p.StopRun, 5);
		Assert.False(gui.waitText.gameObject.activeSelf);
		Assert.True(PlyerMStright.shieldEnabled);
		Assert.InRange(p.myplayer.transform.position.y, 0.9f, 1.1f);

		// Through the obstacle at z 400 under the shield, then the shield ends.
		Host.RunUntil(() => p.transform.position.z > 420, 4);
		Assert.False(p.StopRun);
		// Four more seconds end the shield, and the game scene is still loaded.
		Host.Run(4);
		Assert.False(PlyerMStright.shieldEnabled);
		Assert.Equal("Game_Single", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartOrGoHome()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		PlyerMStright p = SinglePlayerScenes.Start();
		Host.Run(1);
		SinglePlayerScenes.TapPause();
		Assert.True(Gui_PlayArea.gamePause);
		// The time scale is 0 while paused, so a second of running leaves the runner's z
		// unchanged.
		Assert.Equal(0, Time.timeScale);
		float z = p.transform.position.z;
		Host.Run(1);
		Assert.Equal(z, p.transform.position.z);

		// The close button resumes the game and removes the pause screen. In half a second the
		// runner then gains more than 30.
		SinglePlayerScenes.TapUi("closebutton");
		Assert.False(Gui_PlayArea.gamePause);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pauseScreen"));
		Host.Run(0.5f);
		Assert.True(p.transform.position.z > z + 30);

		SinglePlayerScenes.TapPause();
		SinglePlayerScenes.TapUi("reset");
		// Reset reloads the game scene, which shows up as a new runner instance.
		Host.RunUntil(() => PlyerMStright.playerStraight != p, 1);
		PlyerMStright again = PlyerMStright.playerStraight;
		Assert.Equal("Game_Single", Application.loadedLevelName);
		Assert.False(Gui_PlayArea.gamePause);
		Host.Run(1);
		// A later run starts at PlayerPos2 and counts its distance from there.
		Assert.InRange(int.Parse(Gui_PlayArea.gui.distanceTxt.text), 5, 9);

		SinglePlayerScenes.TapPause();
		// Home loads the menu and puts the time scale back to 1.
		SinglePlayerScenes.TapUi("home");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HintsFreezeTheRunUntilTheirSwipeAndTheLeftOneEndsTheTutorial()
	{
		// canShowHelp is not set to false here, so the tutorial is on.
		PlyerMStright p = SinglePlayerScenes.Start(() =>
		{
			// Both hint triggers are 36 wide, across every lane, so the runner crosses them in any
			// lane.
			GameScene.Box(GameScene.Obj("rigthHelp", null, Lane1(60)), new Vector3(36, 4, 2), true);
			GameScene.Box(GameScene.Obj("leftHelp", null, Lane1(160)), new Vector3(36, 4, 2), true);
		});
		Assert.True(HelpController.isHelpOn);
		Host.RunUntil(() => Time.timeScale == 0, 2);
		Assert.True(HelpTriggerScript.showRightHelp);
		float z = p.transform.position.z;
		// Ten steps with the time scale at 0 leave the runner where it stopped, with the right
		// hint at half alpha.
		Host.Step(10);
		Assert.Equal(z, p.transform.position.z);
		Assert.Equal(0.5f, HelpController.mee.rightHelp.color.a);

		// Only the hinted swipe goes through.
		Host.Swipe(-300, 0);
		Assert.Equal(1, p.currentIndex);
		Assert.Equal(0, Time.timeScale);
		// The rightward swipe changes lane, restores the time scale and clears the right hint.
		Host.Swipe(300, 0);
		Assert.Equal(2, p.currentIndex);
		Assert.Equal(1, Time.timeScale);
		Assert.False(HelpTriggerScript.showRightHelp);
		Host.Run(0.5f);
		Assert.InRange(p.myplayer.transform.position.x, 9, 11.01f);

		Host.RunUntil(() => Time.timeScale == 0, 2);
		Assert.True(HelpTriggerScript.showLeftHelp);
		Assert.Equal(0.5f, HelpController.mee.leftHelp.color.a);
		Host.Swipe(-300, 0);
		Assert.Equal(1, p.currentIndex);
		Assert.Equal(1, Time.timeScale);
		// The left hint's swipe ends the tutorial and stores canShowHelp as false.
		Assert.False(HelpController.isHelpOn);
		Assert.False(PlayerPrefsX.GetBool(GameEnums.canShowHelp));
	}

	[Fact]
	public void ADropWithNoKeyEndsInGameOverWhichSavesTheRunAndWhoseButtonsWork()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		// 9998 coins, a best distance of 2500 that this short run cannot beat, and no keys for a
		// continue.
		PlayerPrefs.SetInt(GameEnums.Coins, 9998);
		PlayerPrefs.SetInt(GameEnums.Distance, 2500);
		PlayerPrefs.SetInt(GameEnums.Keys, 0);
		PlayGameServices.authenticate();
		// The cloud user object is kept across scene loads, so it is still there when the
		// game-over scene saves the run.
		Host.Build(() => Object.DontDestroyOnLoad(GameScene.Obj("cloud").AddComponent<InitializeParseUser>().gameObject));
		Host.Step();
		PlyerMStright p = SinglePlayerScenes.Start(() =>
		{
			// The first track group's ground ends at z 150.
			BoxCollider ground = GameObject.Find("TrackGroup1").transform.Find("Ground").GetComponent<BoxCollider>();
			// A box 150 long centred at z 75 spans z 0 to 150. With height 20 centred at -10, its
			// top is at y 0.
			ground.size = new Vector3(36, 20, 150);
			ground.center = new Vector3(0, -10, 75);
		});
		Parse.ParseStandIn.WaitForPending();
		// The runner runs off the ground's end and falls below y -6 before it stops.
		Host.RunUntil(() => p.StopRun, 4);
		Assert.True(p.transform.position.y < -6);
		int distance = SmoothFollowCs.distanceTraveled;
		Assert.InRange(distance, 15, 21);
		Host.Step();
		// With no key, tapping the popup neither continues the run nor leaves the scene.
		SinglePlayerScenes.TapUi("Lifesbg");
		Host.Run(0.6f);
		Assert.True(p.StopRun);
		Assert.Equal("Game_Single", Application.loadedLevelName);

		Host.RunUntil(() => Application.loadedLevelName == "TryAgain", 5);
		Assert.Equal("TryAgain", Application.loadedLevelName);
		Host.Step(2);
		Parse.ParseStandIn.WaitForPending();
		// The run's 5 coins are added to the saved 9998.
		Assert.Equal(10003, PlayerPrefs.GetInt(GameEnums.Coins));
		// The best distance stays 2500, and the cloud profile and leaderboard get that value, not
		// the run's.
		Assert.Equal(2500, PlayerPrefs.GetInt(GameEnums.Distance));
		Assert.Equal(2500, System.Convert.ToInt32(Parse.ParseStandIn.GetUserFields(PlayerPrefs.GetString("userID"))["level0"]));
		Assert.Equal(2500, PlayGameServices.BestScores[GSConfig.LB_1]);
		Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_3, GSConfig.ACH_6 }, PlayGameServices.UnlockedAchievements);
		Assert.Equal("2500", GameObject.Find("highTxt").GetComponent<TextMesh>().text);
		Assert.Equal(distance.ToString(), GameObject.Find("Distance").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("missions"));

		Host.Tap(GameObject.Find("mg"));
		Assert.Contains(GameConfigs2015.MoreGamesLink, Host.OpenedUrls);
		Host.Tap(GameObject.Find("achievs"));
		Assert.Equal(1, PlayGameServices.AchievementsShownCount);
		Host.Tap(GameObject.Find("LB"));
		Assert.Equal(new[] { GSConfig.LB_1 }, PlayGameServices.ShownLeaderboards);
		// Replay passes through the loading scene back to the game scene.
		Host.Tap(GameObject.Find("replay"));
		Host.RunUntil(() => Application.loadedLevelName == "LoadingScene", 1);
		Host.RunUntil(() => Application.loadedLevelName == "Game_Single", 1);
		Assert.Equal("Game_Single", Loading.levelName);
		Host.RunUntil(() => PlyerMStright.playerStraight != p, 1);
		// The replayed run starts further along, between z 404 and 420.
		Assert.InRange(PlyerMStright.playerStraight.transform.position.z, 404, 420);
	}
}
