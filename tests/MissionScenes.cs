// The engine's part of the missions: the kept cloud profile object, the mode selection with its
// "missions" button, the loading scene, the mission map ("LevelSelection") and the single-player
// game with checkpoints on the track. Art is left blank.
using UnityEngine;

public static class MissionScenes
{
	public static Camera UICamera;

	// The cloud profile rides on a kept object of the first scene (the menu's).
	static void Profile()
	{
		GameObject p = GameScene.Obj("ParseUser");
		p.AddComponent<InitializeParseUser>();
		Object.DontDestroyOnLoad(p);
	}

	static GameObject Button(string name, Transform parent, Vector3 position)
	{
		GameObject b = GameScene.Obj(name, parent, position);
		GameScene.Box(b, new Vector3(2, 1, 1), false);
		return b;
	}

	static Camera Ui()
	{
		GameObject g = GameScene.Obj("UICamera", null, new Vector3(1000, 0, 0));
		UICamera = g.AddComponent<Camera>();
		UICamera.orthographic = true;
		return UICamera;
	}

	public static void ModeSelection()
	{
		GameScene.Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera").AddComponent<Camera>();
		GameScene.Obj("MultiSetup").AddComponent<MultiSetup>();
		Button("missions", null, new Vector3(0, 0, 0));
	}

	// A mission tile: the number, three stars and the open/locked states.
	static GameObject Tile()
	{
		GameObject t = GameScene.Obj("levelTile");
		GameScene.Box(t, new Vector3(1, 0.2f, 1.5f), false);
		LevelScript ls = t.AddComponent<LevelScript>();
		ls._Text = GameScene.Text("number", t.transform);
		ls.starObjs = new GameObject[3];
		ls.states = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			ls.starObjs[i] = GameScene.Obj("star" + i, t.transform);
			ls.states[i] = GameScene.Obj("state" + i, t.transform);
		}
		return t;
	}

	// The mission popup is the missions object itself (closeMissionPop scales it).
	static missionsScript Popup(Transform parent)
	{
		GameObject m = GameScene.Obj("missionPopup", parent, new Vector3(0, 0, 5));
		missionsScript ms = m.AddComponent<missionsScript>();
		ms.isLevelSelection = true;
		ms.countText = GameScene.Text("countText", m.transform);
		ms.powerTxt = GameScene.Text("powerTxt", m.transform);
		ms.missionNumberTxt = GameScene.Text("missionNumberTxt", m.transform);
		ms.wordTxtBack = GameScene.Obj("wordTxtBack", m.transform).AddComponent<exSpriteFont>();
		ms.wordTxt = GameScene.Obj("wordTxt", m.transform).AddComponent<exSpriteFont>();
		ms.letterCollectEffect = GameScene.Obj("letterCollectEffect", m.transform);
		Button("playMissionBtn", m.transform, new Vector3(2, -2, 0));
		Button("closeMission", m.transform, new Vector3(3, 2, 0));
		return ms;
	}

	// The leaderboard strip under the popup and its score loader.
	static void Slider(Camera ui)
	{
		GameScene.Obj("parseScoreLoader").AddComponent<parseScoreLoaderScript>();
		GameObject s = GameScene.Obj("LevelSlider");
		SliderControlHorizontal sc = s.AddComponent<SliderControlHorizontal>();
		sc.ScrollCamera = ui;
		// No tiles until scores come (HideMe destroys totalButtons of them).
		sc.totalButtons = 0;
		sc.itemArray = new GameObject[0];
		sc.sliderpage = GameScene.Obj("sliderpage", s.transform);
		GameObject scroller = GameScene.Obj("scroller", s.transform, Vector3.zero, "ParseProfile");
		GameScene.Box(scroller, new Vector3(10, 2, 1), false);
		sc.refObj = Host.Prefab(null, () =>
		{
			GameObject t = GameScene.Obj("scoreTile");
			t.AddComponent<GUITexture>();
			LevelTile lt = t.AddComponent<LevelTile>();
			lt._name = GameScene.Text("_name", t.transform);
			lt._score = GameScene.Text("_score", t.transform);
			lt._profilePic = GameScene.Obj("_profilePic", t.transform).AddComponent<MeshRenderer>();
			lt._profilePicBG = GameScene.Obj("_profilePicBG", t.transform).AddComponent<MeshRenderer>();
			return t;
		});
		sc.RandomProfilePic = new Texture2D(2, 2);
	}

	// The mission map: tiles along z under a camera looking down, the HUD buttons and the popup in
	// front of the UI camera.
	public static void LevelSelection()
	{
		GameObject cam = GameScene.Obj("Main Camera", null, new Vector3(0, 10, 0), "MainCamera");
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		RTCameraController rt = cam.AddComponent<RTCameraController>();
		rt.limitObj = GameScene.Obj("limitObj");

		Camera ui = Ui();
		Button("replay", ui.transform, new Vector3(-6, 4, 10));
		Button("charSelection", ui.transform, new Vector3(-3, 4, 10));
		Button("home", ui.transform, new Vector3(6, 4, 10));
		missionsScript popup = Popup(ui.transform);
		GameScene.Obj("levelSelectionUI").AddComponent<levelSelectionUI>()._camera = ui;

		GameObject m = GameScene.Obj("LevelsManager");
		m.AddComponent<AudioSource>();
		LevelsManager lm = m.AddComponent<LevelsManager>();
		lm.missionPopup = popup.gameObject;
		lm.PopupStarObjs = new GameObject[3];
		for (int i = 0; i < 3; i++) lm.PopupStarObjs[i] = GameScene.Obj("popupStar" + i, popup.transform);
		lm.mainCAM = cam;
		lm.container = GameScene.Obj("container");
		lm.levelTile = Host.Prefab(null, Tile);
		Slider(ui);
	}

	// The game with a checkpoint at the start of each track group and no obstacle in the way.
	public static void GameSingle()
	{
		GameScene.GameSingle();
		foreach (string g in new[] { "TrackGroup1", "TrackGroup2" })
			GameScene.Box(GameScene.Obj("startPoint", GameObject.Find(g).transform, new Vector3(0, 1, 10), "startPoint"), new Vector3(30, 3, 1), true);
		Object.Destroy(GameObject.Find("obstacle"));
	}

	// Screen point of an object in front of the UI camera.
	public static void TapUi(string name)
	{
		Vector3 p = UICamera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Host.Tap(p.x, p.y);
	}

	// The runner with its body at the root's height: setPlayerSafePosition puts the root at y 1, on
	// the ground.
	static GameObject Runner()
	{
		GameObject r = GameScene.PlayerPrefab("Player1");
		r.transform.Find("body").localPosition = Vector3.zero;
		return r;
	}

	// Registers the scenes, builds the kept managers and the profile, and opens the mode selection.
	public static void Start()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		Host.Prefab("Player1", Runner);
		Host.Scene("selectYourGameMode", ModeSelection);
		Host.Scene("LoadingScene", () => GameScene.Obj("Loading").AddComponent<Loading>());
		Host.Scene("LevelSelection", LevelSelection);
		Host.Scene("Game_Single", GameSingle);
		Host.Scene("TryAgain", () => { });
		Host.Scene("Menu", () => { });
		Host.Scene("characterSelection", () => { });
		Host.Build(() => { GameScene.Managers(); Profile(); });
		Host.Step();
		Application.LoadLevel("selectYourGameMode");
		Host.Step();
	}
}
