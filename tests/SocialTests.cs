// Jobs 15 to 18: login and profile, the friends popup and asking for keys, requests, share.
using System.Collections.Generic;
using System.Linq;
using Facebook;
using Parse;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	/// <summary>
	/// Taps, runs a second, waits for pending cloud work and steps once more, so its results are in
	/// place before the asserts.
	/// </summary>
	static void TapAndWait(string name)
	{
		Host.Tap(GameObject.Find(name));
		Host.Run(1);
		ParseStandIn.WaitForPending();
		Host.Step();
	}

	static GameObject Friend(string area, string name)
	{
		// Finds a friend cell in one area of the friends popup by GetImage.Name. First throws if
		// no cell has that name.
		return GameObject.Find("FriendsPopup/" + area).GetComponentsInChildren<GetImage>().First(g => g.Name == name).gameObject;
	}

	// The requests the social graph holds for one user with the given message.
	static List<string> From(string to, string message)
	{
		// Returns the sender ids of the requests to one user that carry the given message.
		return FBGraph.RequestsTo(to).Where(r => (string)r["message"] == message).Select(r => (string)((Dictionary<string, object>)r["from"])["id"]).ToList();
	}

	[Fact]
	public void LoginButtonConnectsLoadsTheProfileAndLinksTheCloudProfileThenDisconnects()
	{
		SocialScenes.Menu();
		// The ask from 100002 is already waiting, but the messages counter reads 0 until login.
		FBGraph.AddRequestToMe("100002", "Life", OGActionType.AskFor);
		Assert.Equal("Connect", SocialScenes.Text("Connect"));
		Assert.Equal("0", SocialScenes.Text("Messages"));

		TapAndWait("Connect");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("Disconnect", SocialScenes.Text("Connect"));
		Assert.Equal("Sam", GameStateManager.Username);
		Assert.NotNull(GameStateManager.UserTexture);
		Assert.Equal(1500, GameStateManager.HighScore);
		// After login the profile, high score and friend names come from the graph. The messages
		// counter counts the waiting ask.
		Assert.Equal("Mia Lopez", MainMenu.Instance.GetPlayerName("100002"));
		Assert.Equal("1", SocialScenes.Text("Messages"));
		string user = PlayerPrefs.GetString("userID");
		// The cloud user is linked to 100001, the id the From checks show as the logged-in sender.
		Assert.Equal("100001", ParseStandIn.GetLinkedFacebookId(user));
		Assert.Equal("Sam Carter", ParseStandIn.GetUserFields(user)["myname"]);
		Assert.Empty(Host.Errors);

		// A second tap on the same button logs out and restores its label.
		Host.Tap(GameObject.Find("Connect"));
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("Connect", SocialScenes.Text("Connect"));
	}

	[Fact]
	public void AskForKeysLogsInShowsTheFriendsAndAsksTheSelectedOnesOfTheOpenTab()
	{
		SocialScenes.Menu();
		// Tapped while logged out, GetKeys logs in and moves the friends popup down to y 0.
		TapAndWait("GetKeys");
		GameObject popup = GameObject.Find("FriendsPopup");
		Assert.Equal(0, popup.transform.position.y);
		Assert.True(MainMenu.IsFBPopupOpened);
		GetImage[] all = GameObject.Find("FriendsPopup/Area0").GetComponentsInChildren<GetImage>();
		Assert.Equal(new[] { "Omar", "Priya", "Tom", "Mia", "Noah", "Lena" }, all.Select(g => g.NameText.text));
		Assert.All(all, g => Assert.NotNull(g.FriendImg.material.mainTexture));

		Host.Tap(GameObject.Find("FriendsPopup/Tab1"));
		Host.Step();
		Assert.Null(GameObject.Find("FriendsPopup/Area0"));
		Assert.Equal(new[] { "Mia", "Noah", "Lena" }, GameObject.Find("FriendsPopup/Area1").GetComponentsInChildren<GetImage>().Select(g => g.Name));
		// After SelectAll the label reads "Select All". The ask that follows sends nothing and
		// leaves the popup open.
		Host.Tap(GameObject.Find("FriendsPopup/SelectAll"));
		Assert.Equal("Select All", SocialScenes.Text("FriendsPopup/SelectAll"));
		TapAndWait("FriendsPopup/AskLives");
		Assert.Empty(From("100002", "Life"));
		Assert.True(MainMenu.IsFBPopupOpened);

		// Ticking only Lena sends one ask, to 100004, and closes the popup back to y 30.
		Host.Tap(Friend("Area1", "Lena"));
		Assert.True(Friend("Area1", "Lena").transform.Find("Tick").gameObject.activeSelf);
		TapAndWait("FriendsPopup/AskLives");
		Assert.Equal(new[] { "100001" }, From("100004", "Life"));
		Assert.Empty(From("100002", "Life"));
		Assert.Equal(30, popup.transform.position.y);
		Assert.False(MainMenu.IsFBPopupOpened);
		Assert.Empty(Host.Errors);
	}

	// Logged in first, the popup is built at login and only shown by the button: every shown
	// friend is ticked, so every one is asked.
	[Fact]
	public void AskForKeysWhenLoggedInAsksEveryTickedFriend()
	{
		SocialScenes.Menu();
		TapAndWait("Connect");
		TapAndWait("GetKeys");
		Assert.True(MainMenu.IsFBPopupOpened);
		TapAndWait("FriendsPopup/AskLives");
		// All six friends get one ask each from 100001.
		foreach (string id in new[] { "100002", "100003", "100004", "100005", "100006", "100007" })
			Assert.Equal(new[] { "100001" }, From(id, "Life"));
		Assert.False(MainMenu.IsFBPopupOpened);
	}

	// Reopened while its second tab is hidden, the popup selects that tab's cells again too.
	[Fact]
	public void AReopenedFriendsPopupAsksTheTickedFriendsOfTheTabHiddenAtTheReopen()
	{
		SocialScenes.Menu();
		TapAndWait("Connect");
		TapAndWait("GetKeys");
		// Switching tabs and back, then closing, leaves the second tab hidden when the popup is
		// opened again.
		Host.Tap(GameObject.Find("FriendsPopup/Tab1"));
		Host.Tap(GameObject.Find("FriendsPopup/Tab0"));
		Host.Tap(GameObject.Find("FriendsPopup/Close"));
		TapAndWait("GetKeys");
		Host.Tap(GameObject.Find("FriendsPopup/Tab1"));
		Host.Tap(Friend("Area1", "Noah"));
		TapAndWait("FriendsPopup/AskLives");
		// Only the ticked friends are asked: 100002 and 100004 get the request, 100003 does not.
		Assert.Equal(new[] { "100001" }, From("100002", "Life"));
		Assert.Equal(new[] { "100001" }, From("100004", "Life"));
		Assert.Empty(From("100003", "Life"));
		Assert.False(MainMenu.IsFBPopupOpened);
	}

	[Fact]
	public void MessagesAcceptTheGiftsThenSendKeysBackAndDeleteWhatWasHandled()
	{
		SocialScenes.Menu();
		PlayerPrefs.SetInt(GameEnums.Keys, 5);
		// Two asks and one gift, so the counter reads 3 after login.
		FBGraph.AddRequestToMe("100002", "Life", OGActionType.AskFor);
		FBGraph.AddRequestToMe("100004", "Life", OGActionType.AskFor);
		FBGraph.AddRequestToMe("100003", "Accept Life", OGActionType.Send);
		TapAndWait("Connect");
		Assert.Equal("3", SocialScenes.Text("Messages"));

		// Tapping Messages twice still leaves a single request popup.
		TapAndWait("Messages");
		TapAndWait("Messages");
		Assert.Single(Object.FindObjectsOfType<ClosePopup>(), c => c.IsRequestPopup);
		Assert.True(MainMenu.IsFBPopupOpened);
		Request[] asked = GameObject.Find("RequestPopup(Clone)/Area0").GetComponentsInChildren<Request>();
		Assert.Equal(new[] { "Mia Lopez", "Lena Fisch" }, asked.Select(r => r.NameText.text));
		Host.Tap(GameObject.Find("RequestPopup(Clone)/Tab1"));
		Request gift = GameObject.Find("RequestPopup(Clone)/Area1").GetComponentInChildren<Request>();
		Assert.Equal("Gave you a key", gift.InfoText.text);
		// Accepting the gift adds one key, 5 to 6, both locally and in the cloud profile. The
		// popup closes, and the counter drops to 2.
		TapAndWait("RequestPopup(Clone)/SendKeys");
		Assert.Equal(6, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.Equal(6, ParseStandIn.GetUserFields(PlayerPrefs.GetString("userID"))[GameEnums.Keys]);
		Assert.Equal("1 Keys added Successfully", GameObject.Find("Alert").GetComponent<AlertPopUp>().AlertTxt.text);
		Assert.Null(GameObject.Find("RequestPopup(Clone)"));
		Assert.Equal("2", SocialScenes.Text("Messages"));

		// Opened again, the popup shows the asked-for tab and its button sends keys back; a
		// cancelled dialog sends none and keeps the requests.
		TapAndWait("Messages");
		// A cancelled dialog sends nothing, so the counter stays at 2.
		Host.Tap(GameObject.Find("RequestPopup(Clone)/Area0").GetComponentsInChildren<Request>()[1].gameObject);
		FBGraph.CancelDialogs = true;
		TapAndWait("RequestPopup(Clone)/SendKeys");
		Assert.Equal("2", SocialScenes.Text("Messages"));
		FBGraph.CancelDialogs = false;
		TapAndWait("Messages");
		Host.Tap(GameObject.Find("RequestPopup(Clone)/Area0").GetComponentsInChildren<Request>()[1].gameObject);
		TapAndWait("RequestPopup(Clone)/SendKeys");
		// Only 100002's ask is answered with a key. 100004's ask stays, so the counter drops to 1.
		Assert.Equal(new[] { "100001" }, From("100002", "Accept Life"));
		Assert.Empty(From("100004", "Accept Life"));
		Assert.Equal(new[] { "100004" }, From("100001", "Life"));
		Assert.Empty(From("100001", "Accept Life"));
		Assert.Null(GameObject.Find("RequestPopup(Clone)"));
		Assert.False(MainMenu.IsFBPopupOpened);
		Assert.Equal("1", SocialScenes.Text("Messages"));
		Assert.Empty(Host.Errors);
	}

	// With no gift ticked the popup stays, and stays the only one.
	[Fact]
	public void AcceptingNoGiftKeepsTheRequestsPopupOpenAndSingle()
	{
		SocialScenes.Menu();
		FBGraph.AddRequestToMe("100003", "Accept Life", OGActionType.Send);
		TapAndWait("Connect");
		TapAndWait("Messages");
		Host.Tap(GameObject.Find("RequestPopup(Clone)/Tab1"));
		Host.Tap(GameObject.Find("RequestPopup(Clone)/Area1").GetComponentInChildren<Request>().gameObject);
		int keys = PlayerPrefs.GetInt(GameEnums.Keys);
		TapAndWait("RequestPopup(Clone)/SendKeys");
		Assert.True(MainMenu.IsFBPopupOpened);
		TapAndWait("Messages");
		Assert.Single(Object.FindObjectsOfType<ClosePopup>(), c => c.IsRequestPopup);
		// No gift was accepted, so the key count is unchanged.
		Assert.Equal(keys, PlayerPrefs.GetInt(GameEnums.Keys));
	}

	[Fact]
	public void ShareLogsInAndPostsTheBestDistance()
	{
		SocialScenes.Menu();
		PlayerPrefs.SetInt(GameEnums.Distance, 4321);
		// Share logs in and posts the best distance, 4321, to the user's feed. A second tap posts
		// again.
		TapAndWait("Share");
		Assert.Equal("Share It", SocialScenes.Text("Share"));
		Dictionary<string, string> post = Assert.Single(FBGraph.Feeds);
		Assert.Equal("100001", post["to"]);
		Assert.Equal("Hey.. My score is 4321", post["linkDescription"]);
		TapAndWait("Share");
		Assert.Equal(2, FBGraph.Feeds.Count);
	}
}
