// Jobs 9 to 12: main menu, mode selection, character selection and store.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The Assert.Null checks below rely on this giving null once no object bears the name.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Level { get { return Application.loadedLevelName; } }

	/// <summary>
	/// Host.Tap presses and releases over two frames; the extra seconds then run as whole 0.02 s
	/// frames, so the default 0.6 s is 30 more frames and 0 adds none.
	/// </summary>
	static void Tap(string name, float seconds = 0.6f)
	{
		Host.Tap(Find(name));
		Host.Run(seconds);
	}

	/// <summary>
	/// Popups here are judged shown by their sprite alpha, where 1 is fully visible.
	/// </summary>
	static float Alpha(GameObject g) { return g.GetComponent<SpriteRenderer>().color.a; }

	// What the billing service does for a paid pack (the stand-in never does): the purchase
	// succeeds, then its consumption.
	static void CompletePurchase(string sku)
	{
		// Reads the manager's private static event fields by reflection and fires them in order,
		// purchase then consumption; with no handler subscribed a field is null and DynamicInvoke
		// throws, so the store scene must already be listening.
		GooglePurchase p = new GooglePurchase { productId = sku };
		foreach (string e in new[] { "purchaseSucceededEvent", "consumePurchaseSucceededEvent" })
		{
			Delegate d = (Delegate)typeof(GoogleIABManager).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			d.DynamicInvoke(p);
		}
	}

	[Fact]
	public void MainMenuTogglesSettingsMutesOpensMoreGamesSignsInAndPlays()
	{
		MenuScenes.Start("Menu");
		Tap("Settings", 1.1f);
		Assert.NotNull(Find("settingsPatch"));
		// A second tap on the same button closes the panel again.
		Tap("Settings");
		Assert.Null(Find("settingsPatch"));
		Tap("Settings", 1.1f);
		Tap("mute", 0);
		Assert.Equal("True", PlayerPrefs.GetString(GameEnums.isMuted));
		Assert.True(BGSoundManager.Instance.IsMute && SoundManager.Instance.IsMute);
		Tap("moregames", 0);
		Assert.Equal(new[] { GameConfigs2015.MoreGamesLink }, Host.OpenedUrls);
		Tap("sttingClose", 0);
		Assert.Null(Find("settingsPatch"));

		// The first tap only signs in and shows nothing; the later taps show leaderboard LB_1 once
		// and the achievements once.
		Tap("Lboards");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Empty(PlayGameServices.ShownLeaderboards);
		Tap("Lboards", 0);
		Tap("Acivements", 0);
		Assert.Equal(new[] { GSConfig.LB_1 }, PlayGameServices.ShownLeaderboards);
		Assert.Equal(1, PlayGameServices.AchievementsShownCount);

		// The settings page: more games, and home to the menu, which starts muted as saved.
		Host.Scene("Settings", MenuScenes.Settings);
		Application.LoadLevel("Settings");
		Host.Step(2);
		Tap("Mg", 0);
		// Two links now: the menu's more-games link and this page's one.
		Assert.Equal(2, Host.OpenedUrls.Count);
		Tap("Home", 0);
		Assert.Equal("Menu", Level);
		// The menu rebuilt here reads the "True" mute flag saved above.
		Assert.True(Find("MenuPage").audio.mute);

		Tap("PlayButton");
		Assert.Equal("selectYourGameMode", Level);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SplashAndFadeScenesMoveOnByThemselves()
	{
		// Saved before the splash loads, so mute.isMuted is already true 0.2 s (10 frames) in.
		PlayerPrefs.SetString(GameEnums.isMuted, "True");
		Host.Scene("MainMenu", () => { });
		Host.Scene("SM3DLevel-1Change", () => { });
		Host.Scene("Splash", () =>
		{
			GameObject splash = GameScene.Obj("splash");
			splash.AddComponent<Wait>();
			splash.AddComponent<starLoader>().loadingBar = GameScene.Obj("loadingBar");
		});
		Host.LoadScene("Splash");
		Host.Run(0.2f);
		Assert.True(mute.isMuted);
		// After 10 frames the bar is between 0.9 and 0.99 wide; 10 more frames reach MainMenu.
		Assert.InRange(Find("loadingBar").transform.localScale.x, 0.9f, 0.99f);
		Host.Run(0.2f);
		Assert.Equal("MainMenu", Level);

		Host.Build(() => GameScene.Obj("transition").AddComponent<screenTransition>());
		// The transition keeps the level for 45 frames and has switched by frame 55; the fade
		// object is gone 55 frames after that.
		Host.Run(0.9f);
		Assert.Equal("MainMenu", Level);
		Host.Run(0.2f);
		Assert.Equal("SM3DLevel-1Change", Level);
		Host.Run(1.1f);
		Assert.Null(Find("AutoFade"));
	}

	[Fact]
	public void ModeButtonsSetTheModeSignInFirstAndGoWhereTheCodeSays()
	{
		MenuScenes.Start("selectYourGameMode");
		Assert.Contains(gameConfigs.LEVELCOMPLETE_page, gameConfigs.RunPages);
		Tap("back");
		Assert.Equal("Menu", Level);
		Tap("PlayButton");
		Assert.Equal("selectYourGameMode", Level);

		// Signed out, quick race signs in and then resumes; its wait can be closed.
		Tap("quickRun");
		Assert.Equal("characterSelection", Level);
		Assert.Equal("quickRun", MultiSetup.multiplayerMode);
		Assert.False(MenuPage.isSinglePlayer);
		// In a multiplayer mode this button opens a room and shows the waiting popup instead of
		// starting the game.
		Tap("playOrBuys");
		Assert.NotNull(GPGMultiplayer.getRoom());
		Assert.True(PopupManager.mee.waitingPop.activeSelf);
		Tap("waitingPopClose");
		Assert.Equal("selectYourGameMode", Level);
		Tap("runWithFriends4");
		Assert.Equal("characterSelection", Level);
		Assert.Equal("runWithFriends", MultiSetup.multiplayerMode);
		Assert.Equal(4, MironoMultiManager.requiredPlayerstoStart);
		Tap("home");
		Assert.Equal("selectYourGameMode", Level);
		Tap("singlePlayer");
		Assert.Equal("characterSelection", Level);
		Assert.True(MenuPage.isSinglePlayer);
		Tap("backBbtn");
		Tap("missions");
		Assert.Equal("LevelSelection", Level);
		Assert.True(missionsScript.missionsEnabled);

		// Invitations: an empty inbox closes; a received invitation is accepted on the next tap.
		Host.LoadScene("selectYourGameMode");
		Tap("invitations");
		Assert.Equal("selectYourGameMode", Level);
		Assert.False(PopupManager.mee.blurBoard.activeSelf);
		GPGMultiplayer.HostAddInvitation("inv1", "friend", "Friend");
		Tap("invitations");
		Assert.Equal("characterSelection", Level);
		Assert.True(MironoMultiManager.fromInvitation);
		Tap("playOrBuys");
		// The last message sent to the room is "oppchar_" plus the chosen character, as UTF-8
		// bytes.
		Assert.Equal("oppchar_Player1", System.Text.Encoding.UTF8.GetString(GPGMultiplayer.SentMessages[GPGMultiplayer.SentMessages.Count - 1]));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CharactersSwipeBuyWithSavedCoinsAndStartTheGame()
	{
		PlayerPrefs.SetInt(GameEnums.Coins, 1000);
		MenuScenes.Start("selectYourGameMode");
		Tap("singlePlayer");
		characterSelTween t = characterSelTween.mee;
		Assert.Equal("Runner1", t.charNames.text);
		Assert.Equal("Select", t.prices.text);

		// A 300-pixel leftward swipe moves to the next character, Runner2 at 500 coins; buying it
		// leaves 1000 - 500 = 500 and flags the second entry of the lock array.
		Host.Swipe(-300, 0);
		Assert.Equal("Runner2", t.charNames.text);
		Assert.Equal("500", t.prices.text);
		Tap("playOrBuys");
		Assert.Equal(500, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal(new[] { 1, 1, 0 }, PlayerPrefsX.GetIntArray(GameEnums.charsLockStatus));
		Assert.Equal("Runner2 Unlocked", t.charUnlockedTxt.text);
		Assert.Equal(1, Alpha(t.charUnlockedPop));
		Assert.Equal("Select", t.prices.text);

		Tap("nextBtn");
		Assert.Equal("3000", t.prices.text);
		// The third character costs 3000, more than the 500 left, so only the not-enough-coins
		// popup shows and the coins stay.
		Tap("playOrBuys");
		Assert.Equal(1, Alpha(t.notEnoughCoins));
		Assert.Equal(500, PlayerPrefs.GetInt(GameEnums.Coins));

		Tap("StoreButton");
		Assert.Equal("StorePage", Level);
		Tap("Home");
		Assert.Equal("characterSelection", Level);
		// The selection starts at the first character again after the store trip, so one swipe
		// reaches the now unlocked Runner2.
		Host.Swipe(-300, 0);
		Assert.Equal("Select", characterSelTween.mee.prices.text);
		Tap("playOrBuys");
		Assert.Equal("Game_Single", Level);
		Assert.Equal("Player2", characterSelTween.charSelected);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StorePacksGoUnpaidFreeCoinsComeOnceAndTheListsScrollWithinBounds()
	{
		PlayerPrefs.SetInt(GameEnums.Coins, 100);
		MenuScenes.Start("StorePage");
		// Each pack tap only records a purchase request; the coins stay at 100 because nothing
		// completes it.
		foreach (string pack in MenuScenes.Packs) Tap(pack, 0.1f);
		Assert.Equal(MenuScenes.Packs.Length, GoogleIAB.PurchaseRequests.Count);
		Assert.Equal(100, PlayerPrefs.GetInt(GameEnums.Coins));

		Tap("Recommend", 0);
		Tap("Recommend", 0);
		// Two taps together add 2000; the two shares and two invites then add 7000 more, 2100 to
		// 9100.
		Assert.Equal(2100, PlayerPrefs.GetInt(GameEnums.Coins));
		Tap("Share", 2.1f);
		Tap("Share", 2.1f);
		Tap("invite", 2.1f);
		Tap("invite", 2.1f);
		Assert.Equal(9100, PlayerPrefs.GetInt(GameEnums.Coins));

		CompletePurchase("com.calvivia.runrun3d2.superpack");
		// The super pack adds 30000: 9100 + 30000 = 39100.
		Assert.Equal(39100, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal("Added 30000 Coins Successfully", AlertPopUp.mee.AlertTxt.text);
		Assert.NotNull(Find("alertPop"));
		CompletePurchase("com.calvivia.runrun3d2.megakeyspack");
		Assert.Equal(50, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.Equal("Added 50 Keys Successfully", AlertPopUp.mee.AlertTxt.text);

		Transform packs = Find("packs").transform, list = Find("storeList").transform, slider = Find("slider").transform;
		// An upward 200-pixel swipe puts the packs near y -2 and the list at 1; a 400-pixel
		// downward swipe then takes the packs near -5.7; the 600-pixel leftward swipe settles the
		// slider at x -4.199.
		Host.Swipe(640, 300, 0, 200, 4);
		Host.Run(1);
		Assert.InRange(packs.position.y, -2.05f, -1.95f);
		Assert.Equal(1, list.position.y, 3);
		Host.Swipe(640, 500, 0, -400, 4);
		Host.Run(1);
		Assert.InRange(packs.position.y, -5.75f, -5.65f);
		Host.Swipe(900, 300, -600, 0, 8);
		Host.Run(3);
		Assert.Equal(-4.199f, slider.position.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void APurchaseAfterASecondStoreVisitAddsItsCoinsOnce()
	{
		MenuScenes.Start("characterSelection");
		Tap("StoreButton");
		Tap("Home");
		Tap("StoreButton");
		CompletePurchase("com.calvivia.runrun3d2.boosterpack");
		// Ten thousand from an empty save means the pack's coins were added once, though the store
		// was opened twice.
		Assert.Equal(10000, PlayerPrefs.GetInt(GameEnums.Coins));
	}
}
