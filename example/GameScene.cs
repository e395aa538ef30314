// The engine's part of the single-player game: the objects, components and inspector values of the
// kept managers and of the "Game_Single" scene, and the runner prefab registered as Resources "Player1".
// Art is left blank; sizes follow the lanes the scripts use (x -11, 0, 11) and track groups of 247.
using System;
using UnityEngine;

public static class GameScene
{
	public const float TrackLength = 247f;
	public const int Themes = 19;

	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = position;
		if (tag != null) g.tag = tag;
		return g;
	}

	public static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	public static GUITexture Gui(string name, Transform parent, float width = 40, float height = 80)
	{
		GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
		t.pixelInset = new Rect(0, 0, width, height);
		return t;
	}

	public static TextMesh Text(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<TextMesh>();
	}

	// A pickup: a trigger box with a tag (and the same name, which missions compare with tags).
	public static GameObject Pickup(string tag, Transform parent, Vector3 position)
	{
		GameObject g = Obj(tag, parent, position, tag);
		Box(g, new Vector3(3, 3, 3), true);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	// What the first scene leaves behind for every other one: popups, the race manager and the ad config.
	public static void Managers()
	{
		GameObject m = Obj("PopupManager");
		PopupManager p = m.AddComponent<PopupManager>();
		Transform t = m.transform;
		p.timerPop = Gui("timerPop", t).gameObject;
		p.joiningRoom = Gui("joiningRoom", t).gameObject;
		p.waitingPop = Gui("waitingPop", t).gameObject;
		p.waitingPopClose = Gui("waitingPopClose", t).gameObject;
		p.synicingplayerPop = Gui("synicingplayerPop", t).gameObject;
		p.connectionFailPop = Gui("connectionFailPop", t).gameObject;
		p.loadingscreen = Gui("loadingscreen", t).gameObject;
		p.blurBoard = Gui("blurBoard", t).gameObject;
		p.wheelTexture = Gui("wheelTexture", t).gameObject;
		GameObject rematch = Obj("rematchPrefab", t);
		Gui("rematchBox", rematch.transform, 400, 200).transform.position = new Vector3(0.3f, 0.4f, 0);
		Gui("rematchPopYes", rematch.transform, 80, 40).transform.position = new Vector3(0.35f, 0.4f, 1);
		Gui("rematchPopNo", rematch.transform, 80, 40).transform.position = new Vector3(0.55f, 0.4f, 1);
		p.playerName = Obj("playerName", t).AddComponent<GUIText>();
		p.rematchTxt = Obj("rematchTxt", t).AddComponent<GUIText>();
		p.timerTexts = new Texture2D[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
		m.AddComponent<MironoMultiManager>();
		m.AddComponent<GPGSMultiplayerEventListener>();
		Obj("gameConfigs").AddComponent<gameConfigs>();
	}

	// The runner: the root carries the body and the scripts, the child "body" slides between lanes.
	public static GameObject PlayerPrefab(string name)
	{
		GameObject root = Obj(name);
		Rigidbody rb = root.AddComponent<Rigidbody>();
		rb.mass = 20;
		rb.drag = 1;
		rb.constraints = RigidbodyConstraints.FreezeRotation;
		root.AddComponent<AudioSource>();
		GameObject body = Obj("body", root.transform, new Vector3(0, -2.5f, 0), "Player");
		Box(body, new Vector3(2, 2, 2), false);
		Animator anim = body.AddComponent<Animator>();
		GameObject probe = Obj("helpProbe", body.transform, new Vector3(0, 0, 25));
		probe.AddComponent<Rigidbody>().isKinematic = true;
		Box(probe, new Vector3(2, 2, 2), true);
		probe.AddComponent<HelpTriggerScript>();
		foreach (BasePlayerForMulti b in new BasePlayerForMulti[] { root.AddComponent<PlyerMStright>(), root.AddComponent<Opponent>(), root.AddComponent<AIPlayerController>() })
		{
			b.myplayer = body;
			b.anim = anim;
			b.boosterRocket = Obj("boosterRocket", body.transform);
			b.myttpic = Obj("myttpic", root.transform);
		}
		PlyerMStright player = root.GetComponent<PlyerMStright>();
		player.myPlayerPos = new float[] { -11, 0, 11 };
		player.playerArrow = Obj("playerArrow", body.transform);
		player.playerTube = Obj("playerTube", body.transform);
		player.center = body.transform;
		root.GetComponent<Opponent>().enabled = false;
		root.GetComponent<AIPlayerController>().enabled = false;
		return root;
	}

	static Transform[] Places(Transform group)
	{
		Transform[] places = new Transform[Themes];
		for (int i = 0; i < Themes; i++) places[i] = Obj("boosterPlace" + i, group, new Vector3(0, 1, 120)).transform;
		return places;
	}

	static LoopTrackCs.Tracks TrackGroup(string name, float z, out GameObject group)
	{
		group = Obj(name, null, new Vector3(0, 0, z));
		GameObject ground = Obj("Ground", group.transform, Vector3.zero, "Ground");
		// Deep enough that a runner sunk into it, put back at root y 1 (Restart2) or lowered to root y -2
		// for a booster flight, is pushed out upwards.
		BoxCollider b = Box(ground, new Vector3(36, 20, TrackLength), false);
		b.center = new Vector3(0, -10, TrackLength / 2);
		// A checkpoint across the lanes at the group's start: where a continue puts the runner back.
		Box(Obj("startPoint", group.transform, new Vector3(0, 1, 10), "startPoint"), new Vector3(36, 4, 2), true);
		LoopTrackCs.Tracks tracks = new LoopTrackCs.Tracks();
		tracks.themes = new GameObject[Themes];
		for (int i = 0; i < Themes; i++) tracks.themes[i] = Obj("theme" + i, group.transform);
		tracks.boosterPlaces = Places(group.transform);
		tracks.AllcoinSets = new GameObject[0];
		return tracks;
	}

	// A row of coins in one lane, brought back by coinsVisibleCheck once the runner is past it.
	public static GameObject CoinSet(float x, float z, int count)
	{
		GameObject set = Obj("coinSet", null, new Vector3(x, 0, z));
		set.AddComponent<coinsVisibleCheck>();
		for (int i = 0; i < count; i++) Pickup("Coin", set.transform, new Vector3(0, 1, i * 6)).AddComponent<cointRotation>();
		return set;
	}

	public static GameObject Obstacle(float x, float z)
	{
		GameObject o = Obj("obstacle", null, new Vector3(x, 1, z), "Obstacle");
		Box(o, new Vector3(6, 4, 2), true);
		o.AddComponent<Obstacle>();
		return o;
	}

	// The HUD, the pause screen and the continue popup; their buttons sit in front of the UI camera.
	static Gui_PlayArea Hud()
	{
		GameObject uiCam = Obj("UICamera", null, new Vector3(1000, 0, 0));
		Camera cam = uiCam.AddComponent<Camera>();
		cam.orthographic = true;
		GameObject hud = Obj("Hud");
		Gui_PlayArea gui = hud.AddComponent<Gui_PlayArea>();
		gui.UICamera = cam;
		gui.coinsTxt = Text("coinsTxt", hud.transform);
		gui.distanceTxt = Text("distanceTxt", hud.transform);
		gui.keysTxt = Text("keysTxt", hud.transform);
		gui.keysTimeTxt = Text("keysTimeTxt", hud.transform);
		gui.waitText = Text("waitText", hud.transform);
		gui.boosterBar = Obj("boosterBar", hud.transform);
		gui.shieldIcon = Obj("shieldIcon", hud.transform);
		gui.boosterIcon = Obj("boosterIcon", hud.transform);
		gui.CDoubleIcon = Obj("CDoubleIcon", hud.transform);
		gui.fall = hud.AddComponent<AudioSource>();
		foreach (string clip in new[] { "GameBgSound", "powerUpSound", "MissionSound", "FruitSound", "HitSound", "waterSoundFail" })
			typeof(Gui_PlayArea).GetField(clip).SetValue(gui, new AudioClip { name = clip });
		gui.LifesPop = Obj("LifesPop", uiCam.transform);
		Box(Obj("Lifesbg", gui.LifesPop.transform, new Vector3(0, 0, 10)), new Vector3(6, 4, 1), false);
		GameObject pause = Obj("pauseScreen", uiCam.transform);
		pause.AddComponent<pauseScreen>();
		Button("reset", pause.transform, -3);
		Button("home", pause.transform, 0);
		Button("closebutton", pause.transform, 3);
		return gui;
	}

	// A tap target in front of the UI camera, x units from the screen's centre.
	static void Button(string name, Transform parent, float x)
	{
		Box(Obj(name, parent, new Vector3(x, 0, 10)), new Vector3(2, 2, 1), false);
	}

	// The word-mission letters, A to Z.
	static GameObject[] Letters()
	{
		GameObject[] letters = new GameObject[26];
		for (int i = 0; i < 26; i++)
		{
			string letter = ((char)('A' + i)).ToString();
			letters[i] = Host.Prefab(null, () =>
			{
				GameObject g = Pickup("alpha", null, Vector3.zero);
				g.name = letter;
				g.GetComponent<SpriteRenderer>().sprite = new Sprite { name = letter };
				return g;
			});
		}
		return letters;
	}

	static void Missions()
	{
		GameObject m = Obj("missions", null, new Vector3(0, 20, 0));
		missionsScript ms = m.AddComponent<missionsScript>();
		string[] kinds = { "Coin", "Ball", "Fruit", "Umbrella", "Dice", "alpha", "Trophy", "Hat", "Star", "Coin", "Mysterybox", "Key" };
		ms.powerUps = new GameObject[kinds.Length];
		for (int i = 0; i < kinds.Length; i++) ms.powerUps[i] = Pickup(kinds[i], null, new Vector3(0, 1, -500));
		ms.powerUps_NoMissions = new GameObject[] { Pickup("Magnet", null, new Vector3(0, 1, -500)), Pickup("Key", null, new Vector3(0, 1, -500)), Pickup("CoinDoubler", null, new Vector3(0, 1, -500)) };
		ms.powerUpImg = Obj("powerUpImg", m.transform).AddComponent<SpriteRenderer>();
		ms.powerUpsImgs = new Sprite[kinds.Length];
		ms.blankBg = Obj("blankBg", m.transform);
		ms.blankImage = Obj("blankImage", m.transform);
		ms.countText = Text("countText", m.transform);
		ms.powerTxt = Text("powerTxt", m.transform);
		ms.missionNumberTxt = Text("missionNumberTxt", m.transform);
		ms.wordTxt = Obj("wordTxt", m.transform).AddComponent<exSpriteFont>();
		ms.wordTxtBack = Obj("wordTxtBack", m.transform).AddComponent<exSpriteFont>();
		ms.letterCollectEffect = Obj("letterCollectEffect", m.transform);
		ms.missionBg = Obj("missionBg", m.transform);
		ms.nextMissionImg = Obj("nextMissionImg", m.transform);
		ms.nextMissionParticleEffect = Obj("nextMissionParticleEffect", m.transform);
	}

	static void Help()
	{
		GameObject h = Obj("HelpController");
		HelpController hc = h.AddComponent<HelpController>();
		hc.jumpHelp = Gui("jumpHelp", h.transform);
		hc.rollHelp = Gui("rollHelp", h.transform);
		hc.rightHelp = Gui("rightHelp", h.transform);
		hc.leftHelp = Gui("leftHelp", h.transform);
	}

	// The single-player game scene.
	public static void GameSingle()
	{
		GameObject camera = Obj("Main Camera", null, Vector3.zero, "MainCamera");
		camera.AddComponent<Camera>();
		SmoothFollowCs follow = camera.AddComponent<SmoothFollowCs>();
		follow.dropsEffect = Obj("dropsEffect", camera.transform);
		follow.dropsEffect.AddComponent<ParticleSystem>();
		follow.magnetIcon = Obj("magnetIcon");
		follow.endParticle = Obj("endParticle", camera.transform);
		follow.EndCamPos = Obj("EndCamPos", null, new Vector3(0, 10, 900));
		Obj("Directional light").AddComponent<Light>();
		Gui("miniMapBorder", null);
		Gui("miniMapPlayer", null, 20, 20);
		Obj("PlayerStartPos", null, new Vector3(0, 3.5f, 5));
		// Later runs start here: SmoothFollowCs counts their distance as z / 10 - 40.
		Obj("PlayerPos2", null, new Vector3(0, 3.5f, 405));
		Obj("AJ");

		GameObject loop = Obj("LoopTrack");
		LoopTrackCs lt = loop.AddComponent<LoopTrackCs>();
		GameObject g0, g1;
		lt.track1 = TrackGroup("TrackGroup1", 0, out g0);
		lt.track2 = TrackGroup("TrackGroup2", TrackLength, out g1);
		lt.TrackGroup2 = new[] { g0, g1 };
		lt.allStartThemes = Obj("allStartThemes");
		lt.waterDrops = Obj("waterDrops").AddComponent<ParticleEmitter>();
		lt.booster = Pickup("Booster", null, new Vector3(0, 1, -500));
		lt.magnet = Pickup("Magnet", null, new Vector3(0, 1, -500));
		lt.Key = Pickup("Key", null, new Vector3(0, 1, -500));
		lt.alphabets = Letters();
		lt.dummyLetter = Obj("dummyLetter").AddComponent<SpriteRenderer>();

		Hud();
		Missions();
		Help();
		CoinSet(0, 60, 5);
		CoinSet(11, 160, 5);
		Obstacle(0, 400);
	}

	// Registers the player prefab and the scenes the run reaches, builds the kept managers, and
	// loads the game.
	public static void Start()
	{
		// A character's prefab has no computer rival: a disabled AIPlayerController still gets the
		// runner's trigger messages, and its Fall would put the runner back at its own checkpoint.
		Host.Prefab("Player1", () => { GameObject p = PlayerPrefab("Player1"); UnityEngine.Object.DestroyImmediate(p.GetComponent<AIPlayerController>()); return p; });
		Host.Scene("Game_Single", GameSingle);
		Host.Scene("TryAgain", () => { });
		Host.Scene("Menu", () => { });
		Host.Build(Managers);
		Host.Step();
		MenuPage.isSinglePlayer = true;
		Application.LoadLevel("Game_Single");
		Host.Step();
	}
}
