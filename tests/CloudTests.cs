// Jobs 19 to 21: the cloud player profile, the leaderboard strip and friends on the mission map.
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the cloud player profile, the mission leaderboard strip and friends on the mission map
/// against ParseStandIn, an in-memory user store. Each test seeds users, starts the scene, then
/// polls with CloudScenes.Until because the game's answers arrive off the main thread. Cloud and
/// Field read the device user's live fields so the asserts see what the game saved.
/// LoggedInOnTheMap is shared setup for the last two tests. It seeds the device profile, three
/// friends, a second profile for one friend and one non-friend. It then logs in, waits for the
/// friend data and loads the mission map.
/// </summary>
public class CloudTests : GameTest, System.IDisposable
{
	// Lets the game's last off-thread answers finish before the next test resets.
	public void Dispose()
	{
		ParseStandIn.WaitForPending();
		System.Threading.Thread.Sleep(20);
		// The second drain after the pause catches work that a finishing callback queued while the
		// first drain was running.
		ParseStandIn.WaitForPending();
	}

	static IDictionary<string, object> Cloud()
	{
		// The map is fetched again on each call, so repeated reads inside an Until predicate see
		// values saved since the last poll.
		return ParseStandIn.GetUserFields(CloudScenes.DeviceUser);
	}

	static object Field(string key)
	{
		object value;
		// TryGetValue leaves value null for an absent key, so predicates can poll before the
		// profile exists without throwing KeyNotFoundException.
		Cloud().TryGetValue(key, out value);
		return value;
	}

	static void Profile(string user, string facebookId, string name, int unlocked, int level2)
	{
		// FBUserID is the social id the friend lookups match on. level2 is the score the strip
		// shows when mission 2 is tapped, as the last test expects.
		ParseStandIn.SeedUser(user, "pw", facebookId, new Dictionary<string, object> { { "FBUserID", facebookId }, { "myname", name }, { "unLockedLevelsCount", unlocked }, { "level2", level2 } });
	}

	// This device's profile (3 missions) and the cloud profiles of the graph's friends who play
	// (Mia twice, her old one without missions), plus a player who is no friend.
	static void LoggedInOnTheMap()
	{
		// Local and cloud both hold 3 missions, so the device user sits at mission 3, the
		// "100001:3" entry expected in the friends test.
		PlayerPrefs.SetInt(GameEnums.missionsUnlocked, 3);
		PlayerPrefs.SetString("userID", CloudScenes.DeviceUser);
		ParseStandIn.SeedUser(CloudScenes.DeviceUser, CloudScenes.DeviceUser, null, new Dictionary<string, object> { { "unLockedLevelsCount", 3 }, { "level2", 400 } });
		Profile("mia", "100002", "Mia Lopez", 6, 500);
		// This second profile has the same FBUserID but no unLockedLevelsCount. The strip test
		// expects this friend on one row with 650, the higher score, while the friends list still
		// places the friend at mission 6 from the other profile.
		ParseStandIn.SeedUser("miaold", "pw", null, new Dictionary<string, object> { { "FBUserID", "100002" }, { "myname", "Mia Lopez" }, { "level2", 650 } });
		Profile("noah", "100003", "Noah Brooks", 8, 700);
		Profile("lena", "100004", "Lena Fischer", 6, 300);
		// Its 900 is the highest level2 score, yet the logged-in strip test expects it to be
		// missing.
		Profile("stranger", "100009", "Stranger", 2, 900);
		FBLoginButton login = CloudScenes.Start();
		Host.Tap(login.gameObject);
		// The four pictures, the playing-friends list and the cloud name come from separate
		// answers. All three are awaited before the map loads.
		CloudScenes.Until(() => MainMenu.friendImages.Count == 4 && parseScoreLoaderScript.CurrentPlayingFriends != null && "Sam Carter".Equals(Field("myname")));
		Application.LoadLevel("LevelSelection");
		// A non-null levelsArray marks that the mission tiles exist and can be tapped.
		CloudScenes.Until(() => LevelsManager.mee && LevelsManager.mee.levelsArray != null);
	}

	[Fact]
	public void ProfileKeepsTheHigherMissionsSavesWhatTheCloudLacksAndLinksTheSocialLogin()
	{
		PlayerPrefs.SetInt(GameEnums.missionsUnlocked, 3);
		PlayerPrefs.SetInt(GameEnums.Keys, 7);
		PlayerPrefs.SetString("userID", CloudScenes.DeviceUser);
		// The cloud has 5 missions against the local 3, plus a level4 score of 800. The asserts
		// below expect the 5 to win both in PlayerPrefs and in missionsScript.
		ParseStandIn.SeedUser(CloudScenes.DeviceUser, CloudScenes.DeviceUser, null, new Dictionary<string, object> { { "unLockedLevelsCount", 5 }, { "level4", 800 } });
		GameConfigs2015.mee.myreferrer("utm_source=friend");
		PushNotificationsAndroid.myPushTag = "push-123";
		FBLoginButton login = CloudScenes.Start();
		// Keys and location are awaited together so the checks run after the save has written
		// both.
		CloudScenes.Until(() => Cloud().ContainsKey("Keys") && Cloud().ContainsKey("location"));

		Assert.Equal(5, PlayerPrefs.GetInt(GameEnums.missionsUnlocked));
		Assert.Equal(5, missionsScript.missionsUnlocked);
		Assert.Equal(7, Cloud()["Keys"]);
		Assert.Equal("utm_source=friend", Cloud()["myreferrer"]);
		Assert.Equal("push-123", Cloud()["pnid"]);

		// Here 700 is lower than the cloud's 800, so the cloud keeps 800 and no local key is made.
		// level5 is new, so 300 lands in the cloud and in PlayerPrefs.
		InitializeParseUser.mee.saveUserDataToParse("level4", 700);
		InitializeParseUser.mee.saveUserDataToParse("level5", 300);
		CloudScenes.Until(() => Cloud().ContainsKey("level5"));
		Assert.Equal(800, Cloud()["level4"]);
		Assert.False(PlayerPrefs.HasKey("level4"));
		Assert.Equal(300, PlayerPrefs.GetInt("level5"));

		// The login links the social account to the existing DeviceUser instead of making another
		// user. Both the link and the FBUserID field show id 100001.
		Host.Tap(login.gameObject);
		CloudScenes.Until(() => "Sam Carter".Equals(Field("myname")));
		Assert.Equal("100001", ParseStandIn.GetLinkedFacebookId(CloudScenes.DeviceUser));
		Assert.Equal("100001", Cloud()["FBUserID"]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TappedMissionShowsItsTopTenOnAStripThatDragsWithinItsLimitsAndHides()
	{
		// Twelve players score 100 to 1200 on level2. Only the top ten are expected, highest
		// first, so the two lowest drop off.
		string[] names = { "Al", "Bernadette", "Chris", "Dominique", "Eve", "Fitzgerald", "Gus", "Hannah", "Ivan", "Josephine", "Kai", "Leopold" };
		for (int i = 0; i < names.Length; i++)
			ParseStandIn.SeedUser("u" + i, "pw", null, new Dictionary<string, object> { { "myname", names[i] }, { "level2", 100 * (i + 1) } });
		// A score on level3 that must not appear on the mission-2 strip.
		ParseStandIn.SeedUser("other", "pw", null, new Dictionary<string, object> { { "myname", "Other" }, { "level3", 5000 } });
		PlayerPrefs.SetInt(GameEnums.missionsUnlocked, 3);
		CloudScenes.Start();
		Application.LoadLevel("LevelSelection");
		CloudScenes.Until(() => LevelsManager.mee && LevelsManager.mee.levelsArray != null);

		// Index 1 is mission 2, whose level2 scores fill the strip.
		Host.Tap(LevelsManager.mee.levelsArray[1].gameObject);
		SliderControlHorizontal strip = SliderControlHorizontal.mee;
		CloudScenes.Until(() => strip.itemsCreated);
		LevelTile[] tiles = strip.itemArray.Select(t => t.GetComponent<LevelTile>()).ToArray();
		// Names are cut to seven characters, so "Josephine" shows as "Josephi".
		Assert.Equal(new[] { "Leopold", "Kai", "Josephi", "Ivan", "Hannah", "Gus", "Fitzger", "Eve", "Dominiq", "Chris" }, tiles.Select(t => t._name.text));
		Assert.Equal(new[] { "1200", "1100", "1000", "900", "800", "700", "600", "500", "400", "300" }, tiles.Select(t => t._score.text));
		// At rest the strip's x is 5.5, which is also where a long right drag stops at the end.
		Assert.Equal(5.5f, strip.transform.position.x, 3);

		CloudScenes.DragStrip(-4000);
		// A long left drag is clamped at 5 - 7 * 5 = -30 and goes no further.
		Assert.Equal(5 - 7 * 5, strip.transform.position.x, 3);
		CloudScenes.DragStrip(500);
		// A 500 drag back moves the strip from the -30 clamp to -25.
		Assert.Equal(-25, strip.transform.position.x, 3);
		// Let go while still moving, the strip glides on a little and comes to rest.
		Vector3 p = strip.ScrollCamera.WorldToScreenPoint(strip.transform.position);
		Host.Press(p.x, p.y);
		Host.Step();
		Host.Drag(p.x + 100, p.y);
		Host.Step();
		Host.Drag(p.x + 200, p.y);
		// Release comes right after the last drag, with no step between, so the strip still has
		// speed. It glides from -25 to rest near -22.
		Host.Release();
		Host.Run(1);
		Assert.Equal(-22, strip.transform.position.x, 2);
		CloudScenes.DragStrip(4000);
		Assert.Equal(5.5f, strip.transform.position.x, 3);

		// closeMission is tapped through the strip's own camera. A second later the tiles and
		// scroller are gone and the missions popup is scaled to zero.
		CloudScenes.Tap(strip.ScrollCamera, GameObject.Find("closeMission"));
		Host.Run(1);
		Assert.Empty(Object.FindObjectsOfType<LevelTile>());
		Assert.Null(GameObject.Find("scroller"));
		Assert.Equal(Vector3.zero, missionsScript.mee.transform.localScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FriendsWhoPlayShowOnTheTilesOfTheMissionsTheyReached()
	{
		LoggedInOnTheMap();
		// Each lookup answer rebuilds the list off the main thread; two at once may both add to it.
		Assert.Equal(new[] { "100001:3", "100002:6", "100003:8", "100004:6" }, parseScoreLoaderScript.CurrentPlayingFriends.Select(f => f.FBUserID + ":" + f.CurrentLevel).Distinct().OrderBy(f => f));
		// Each friend picture is keyed by the mission number on its parent tile's label.
		// ToDictionary throws on a repeated key, so this also checks one picture per tile.
		Dictionary<int, Texture> pictures = Object.FindObjectsOfType<MeshRenderer>().Where(r => r.name.StartsWith("friendPic"))
			.ToDictionary(r => int.Parse(r.transform.parent.GetComponent<LevelScript>()._Text.text), r => r.material.mainTexture);
		// Two friends reached mission 6, but only one picture sits there, and it is the picture
		// for 100002.
		Assert.Equal(new[] { 3, 6, 8 }, pictures.Keys.OrderBy(k => k));
		Assert.Same(MainMenu.friendImages["100002"], pictures[6]);
		Assert.Same(MainMenu.friendImages["100003"], pictures[8]);
		Assert.Same(MainMenu.friendImages["100001"], pictures[3]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoggedInStripListsTheFriendsOnlyAndEachPlayerOnce()
	{
		LoggedInOnTheMap();
		Host.Tap(LevelsManager.mee.levelsArray[1].gameObject);
		SliderControlHorizontal strip = SliderControlHorizontal.mee;
		CloudScenes.Until(() => strip.itemsCreated);
		// totalButtons counts the filled rows. With four players, only four LevelTiles exist, as
		// the later assert checks.
		LevelTile[] tiles = strip.itemArray.Take(strip.totalButtons).Select(t => t.GetComponent<LevelTile>()).ToArray();
		// The rows run by score, highest first. The friend with two profiles appears once, with
		// 650. The device user's 400 is listed, and the non-friend's 900 is not.
		Assert.Equal(new[] { "Noah Br", "Mia Lop", "Sam Car", "Lena Fi" }, tiles.Select(t => t._name.text));
		Assert.Equal(new[] { "700", "650", "400", "300" }, tiles.Select(t => t._score.text));
		// The top row carries the friend picture fetched for 100003.
		Assert.Same(MainMenu.friendImages["100003"], tiles[0]._profilePic.material.mainTexture);
		Assert.Equal(4, Object.FindObjectsOfType<LevelTile>().Length);
		Assert.Empty(Host.Errors);
	}
}
