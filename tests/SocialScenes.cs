// The main menu's social side: the camera, MainMenu with the friends popup (kept above the view at
// y 30 until shown) and the request popup and row prefabs, the login, ask-for-keys, share and
// message buttons, the cloud profile and the alert. Every button is a box in front of the camera.
using UnityEngine;

public static class SocialScenes
{
	/// <summary>
	/// Every tappable object here is a 2 × 1 box at (x, y, 0) under the given parent.
	/// </summary>
	static GameObject Button(string name, Transform parent, float x, float y)
	{
		GameObject b = GameScene.Obj(name, parent, new Vector3(x, y, 0));
		GameScene.Box(b, new Vector3(2, 1, 1), false);
		return b;
	}

	/// <summary>
	/// The label's text starts as the button's own name, so SocialScenes.Text reads "Connect",
	/// "GetKeys" or "Share" until the component changes it. The two flags choose the ask-for-keys
	/// or share behaviour.
	/// </summary>
	static FBLoginButton LoginButton(string name, float y, bool askForLives, bool share)
	{
		FBLoginButton b = Button(name, null, -6, y).AddComponent<FBLoginButton>();
		b.LoginText = GameScene.Text("Text", b.transform);
		b.LoginText.text = name;
		b.IsAskForLives = askForLives;
		b.IsShare = share;
		b.ShouldBeActive = true;
		return b;
	}

	// Two tabs over the same two scroll areas (the second one hidden), and a scroll camera that is
	// off until the popup shows.
	static GameObject[] Tabs(Transform popup, bool requests)
	{
		// The second area starts hidden, so only the first tab's cells show at first.
		GameObject[] areas = { GameScene.Obj("Area0", popup), GameScene.Obj("Area1", popup) };
		areas[1].SetActive(false);
		for (int i = 0; i < 2; i++)
		{
			// Tab i is placed at x -2 for the first and x 2 for the second, at y 4. Both get the
			// same areas array and their own index.
			TabSelector tab = Button("Tab" + i, popup, i * 4 - 2, 4).AddComponent<TabSelector>();
			tab.ScrollAreas = areas;
			tab.CurrentArea = i;
			tab.IsRequestsPopup = requests;
		}
		return areas;
	}

	static void Close(Transform popup, bool requests)
	{
		ClosePopup close = Button("Close", popup, 7, 4).AddComponent<ClosePopup>();
		close.Popup = popup.gameObject;
		close.IsRequestPopup = requests;
		// The scroll camera is a child of the popup, with a Camera, and starts inactive.
		close.ScrollCamera = GameScene.Obj("ScrollCamera", popup);
		close.ScrollCamera.AddComponent<Camera>();
		close.ScrollCamera.SetActive(false);
	}

	static GameObject FriendPrefab()
	{
		GameObject cell = GameScene.Obj("Friend");
		GameScene.Box(cell, new Vector3(2, 0.7f, 1), false);
		GetImage image = cell.AddComponent<GetImage>();
		image.FriendImg = GameScene.Obj("Picture", cell.transform).AddComponent<MeshRenderer>();
		image.NameText = GameScene.Text("Name", cell.transform);
		SelectThis select = cell.AddComponent<SelectThis>();
		select.ParentDetails = image;
		select.Tick = GameScene.Obj("Tick", cell.transform);
		return cell;
	}

	static GameObject RequestPrefab()
	{
		GameObject row = GameScene.Obj("Request");
		GameScene.Box(row, new Vector3(4, 0.9f, 1), false);
		Request request = row.AddComponent<Request>();
		request.ProfilePic = GameScene.Obj("Picture", row.transform).AddComponent<MeshRenderer>();
		request.NameText = GameScene.Text("Name", row.transform);
		request.InfoText = GameScene.Text("Info", row.transform);
		SelectRequest select = row.AddComponent<SelectRequest>();
		select.ParentDetails = request;
		select.Tick = GameScene.Obj("Tick", row.transform);
		return row;
	}

	static GameObject RequestPopupPrefab()
	{
		GameObject popup = GameScene.Obj("RequestPopup");
		Tabs(popup.transform, true);
		Close(popup.transform, true);
		// The send button gets a MeshRenderer besides LivesHandler and a small texture to accept
		// with.
		GameObject send = Button("SendKeys", popup.transform, 5, -4);
		send.AddComponent<MeshRenderer>();
		send.AddComponent<LivesHandler>().AcceptTexture = new Texture2D(2, 2);
		return popup;
	}

	static GameObject FriendsPopup(MainMenu menu)
	{
		GameObject popup = GameScene.Obj("FriendsPopup", null, new Vector3(0, 30, 0));
		menu.ScrollAreas = Tabs(popup.transform, false);
		Close(popup.transform, false);
		SelectAllFriends all = Button("SelectAll", popup.transform, 5, -4).AddComponent<SelectAllFriends>();
		// Both tabs are marked active, and no select or deselect textures are given.
		all.ActiveTwoTabs = new bool[] { true, true };
		all.SelectText = GameScene.Text("Text", all.transform);
		all.SelectDeselectTextures = new Texture[0];
		Button("AskLives", popup.transform, 0, -4).AddComponent<AskLives>();
		return popup;
	}

	// The menu scene's social objects; the first frame starts them and the SDK's init answers.
	public static void Menu()
	{
		// The three prefabs are registered before the scene is built, so MainMenu can instantiate
		// them later.
		GameObject friend = Host.Prefab(null, FriendPrefab);
		GameObject request = Host.Prefab(null, RequestPrefab);
		GameObject requestPopup = Host.Prefab(null, RequestPopupPrefab);
		Host.Build(() =>
		{
			GameScene.Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera").AddComponent<Camera>().orthographic = true;
			MainMenu menu = GameScene.Obj("MainMenu").AddComponent<MainMenu>();
			menu.FriendPrefab = friend;
			menu.FriendRequestPrefab = request;
			menu.RequestListPopupPrefab = requestPopup;
			menu.LifeObjectID = "key";
			menu.DummyTex = new Texture2D(2, 2);
			menu.FriendsListPopup = FriendsPopup(menu);
			LoginButton("Connect", 3, false, false);
			LoginButton("GetKeys", 1, true, false);
			LoginButton("Share", -1, false, true);
			GameObject messages = Button("Messages", null, -6, -3);
			messages.AddComponent<FBMessageButton>().CounterTxt = GameScene.Text("Count", messages.transform);
			GameScene.Obj("ParseUser").AddComponent<InitializeParseUser>();
			// The alert's popup object starts inactive, and its text is a separate child.
			AlertPopUp alert = GameScene.Obj("Alert").AddComponent<AlertPopUp>();
			alert.alertPop = GameScene.Obj("alertPop", alert.transform);
			alert.alertPop.SetActive(false);
			alert.AlertTxt = GameScene.Text("AlertTxt", alert.transform);
		});
		// Two steps start the objects. Then pending cloud calls are awaited and one more step lets
		// their results apply.
		Host.Step(2);
		Parse.ParseStandIn.WaitForPending();
		Host.Step();
	}

	public static string Text(string button)
	{
		// Reads the first TextMesh in the named object or its children. The name may be a path
		// such as "FriendsPopup/SelectAll".
		return GameObject.Find(button).GetComponentInChildren<TextMesh>().text;
	}
}
