// Scenes of the cloud profile jobs: the kept object with the cloud user and the social menu, the menu
// with its login button, and the mission map with its leaderboard strip. Art is left blank.
using System;
using System.Diagnostics;
using System.Threading;
using Parse;
using UnityEngine;

public static class CloudScenes
{
	// The cloud user name InitializeParseUser makes from this device's id.
	public static string DeviceUser { get { return ("T" + SystemInfo.deviceUniqueIdentifier).Substring(0, 15) + "outherdata"; } }

	// Steps frames until done holds, giving the backend's off-thread answers time to land (at most 10 s).
	public static void Until(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			ParseStandIn.WaitForPending();
			Thread.Sleep(1);
			Host.Step();
		}
	}

	// Whether a log line starts so.
	public static bool Logged(string start)
	{
		lock (Host.Log) return Host.Log.Exists(l => l.StartsWith(start));
	}

	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		return GameScene.Obj(name, parent, position);
	}

	// The kept managers of the first scene, plus one kept object with the cloud user and the social menu.
	public static MainMenu Cloud()
	{
		GameScene.Managers();
		GameObject g = Obj("Cloud");
		g.AddComponent<InitializeParseUser>();
		MainMenu menu = g.AddComponent<MainMenu>();
		menu.DummyTex = new Texture2D(2, 2);
		menu.ScrollAreas = new GameObject[] { Obj("invitableArea", g.transform), Obj("playingArea", g.transform) };
		menu.FriendPrefab = Host.Prefab(null, () =>
		{
			GameObject cell = Obj("friendCell");
			GetImage image = cell.AddComponent<GetImage>();
			image.FriendImg = cell.AddComponent<MeshRenderer>();
			image.NameText = GameScene.Text("name", cell.transform);
			return cell;
		});
		return menu;
	}

	// The menu: a camera and the login button in front of it.
	public static FBLoginButton Menu()
	{
		GameScene.Obj("Main Camera", null, Vector3.zero, "MainCamera").AddComponent<Camera>();
		GameObject b = Obj("fbLogin", null, new Vector3(0, 0, 10));
		GameScene.Box(b, new Vector3(2, 1, 1), false);
		FBLoginButton button = b.AddComponent<FBLoginButton>();
		button.LoginText = GameScene.Text("text", b.transform);
		button.ShouldBeActive = true;
		return button;
	}

	// The mission map: tiles along z seen from above, the mission popup and the leaderboard strip
	// (far below the map, seen by its own camera, which also sees the popup's close button).
	public static void LevelSelection()
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 10, 0));
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>().orthographic = true;
		cam.AddComponent<RTCameraController>().limitObj = Obj("limit");

		GameObject m = Obj("LevelsManager");
		m.AddComponent<AudioSource>();
		LevelsManager lm = m.AddComponent<LevelsManager>();
		lm.mainCAM = cam;
		lm.container = Obj("container");
		lm.missionPopup = Obj("missionPopup", null, new Vector3(0, 0, -500));
		lm.PopupStarObjs = new GameObject[] { Obj("star1"), Obj("star2"), Obj("star3") };
		lm.FriendPrefab = Host.Prefab(null, () => { GameObject f = Obj("friendPic"); f.AddComponent<MeshRenderer>(); return f; });
		lm.levelTile = Host.Prefab(null, () =>
		{
			GameObject t = Obj("tile");
			GameScene.Box(t, new Vector3(1, 0.2f, 1), false);
			LevelScript ls = t.AddComponent<LevelScript>();
			ls._Text = GameScene.Text("number", t.transform);
			ls.starObjs = new GameObject[] { Obj("s1", t.transform), Obj("s2", t.transform), Obj("s3", t.transform) };
			ls.states = new GameObject[] { Obj("open", t.transform), Obj("lock", t.transform), Obj("lockIcon", t.transform) };
			return t;
		});

		GameObject ms = Obj("missions", lm.missionPopup.transform);
		ms.transform.localScale = Vector3.zero;
		missionsScript mission = ms.AddComponent<missionsScript>();
		mission.isLevelSelection = true;
		mission.letterCollectEffect = Obj("letterCollectEffect", ms.transform);
		mission.countText = GameScene.Text("countText", ms.transform);
		mission.powerTxt = GameScene.Text("powerTxt", ms.transform);
		mission.missionNumberTxt = GameScene.Text("missionNumberTxt", ms.transform);

		GameObject uiCam = Obj("ScrollCamera", null, new Vector3(0, 1.54f, -510));
		Camera ui = uiCam.AddComponent<Camera>();
		ui.orthographic = true;
		levelSelectionUI lsu = Obj("levelSelectionUI").AddComponent<levelSelectionUI>();
		lsu._camera = ui;
		GameScene.Box(Obj("closeMission", null, new Vector3(-6, -2, -500)), new Vector3(1, 1, 1), false);

		Obj("parseScoreLoader").AddComponent<parseScoreLoaderScript>();
		GameObject s = Obj("LevelSlider", null, new Vector3(0, 0, -500));
		GameObject area = Obj("scroller", s.transform);
		area.tag = "ParseProfile";
		GameScene.Box(area, new Vector3(60, 2, 1), false);
		SliderControlHorizontal slider = s.AddComponent<SliderControlHorizontal>();
		slider.sliderpage = s;
		slider.ScrollCamera = ui;
		slider.RandomProfilePic = new Texture2D(2, 2);
		slider.refObj = Host.Prefab(null, () =>
		{
			GameObject t = Obj("scoreTile");
			t.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
			LevelTile lt = t.AddComponent<LevelTile>();
			lt._name = GameScene.Text("name", t.transform);
			lt._score = GameScene.Text("score", t.transform);
			lt._profilePic = Obj("pic", t.transform).AddComponent<MeshRenderer>();
			lt._profilePicBG = Obj("picBG", t.transform).AddComponent<MeshRenderer>();
			return t;
		});
	}

	// Taps an object as the given camera sees it.
	public static void Tap(Camera camera, GameObject g)
	{
		Vector3 p = camera.WorldToScreenPoint(g.transform.position);
		Host.Tap(p.x, p.y);
	}

	// Drags the leaderboard strip dx pixels (in steps of 100) from where its camera sees it.
	public static void DragStrip(float dx)
	{
		SliderControlHorizontal slider = SliderControlHorizontal.mee;
		Vector3 p = slider.ScrollCamera.WorldToScreenPoint(slider.transform.position);
		Host.Press(p.x, p.y);
		Host.Step();
		for (int i = 1; i <= Math.Abs(dx) / 100; i++)
		{
			Host.Drag(p.x + Math.Sign(dx) * 100 * i, p.y);
			Host.Step();
		}
		Host.Release();
		Host.Step();
	}

	// Builds the first scene (kept objects and the menu), registers the map, and lets the cloud user
	// sign up or log in.
	public static FBLoginButton Start()
	{
		Host.Scene("LevelSelection", LevelSelection);
		FBLoginButton button = null;
		Host.Build(() => { Cloud(); button = Menu(); });
		Until(() => InitializeParseUser.xmlText != null && Logged("Set unlocked"));
		return button;
	}
}
