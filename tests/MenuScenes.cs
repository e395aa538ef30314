// The engine's part of the menu scenes: main menu, settings, loading, mode selection, character
// selection and store, with their buttons as boxes in front of the main camera. Art is left blank.
using UnityEngine;

/// <summary>
/// Builds the engine side of the menu scenes from plain objects. Each scene has an orthographic
/// Main Camera at z -10, buttons that are 1.5-unit boxes with sprites at z 0, and art as empty
/// sprites at z 20. All of these are wired into each page script's fields. Start registers every
/// scene by name, builds the shared managers and steps once. It then loads the requested scene and
/// steps twice so its scripts run their first frames.
/// </summary>
public static class MenuScenes
{
	/// <summary>
	/// Prices by character index. CharacterSelection sizes its arrays from this and hands the
	/// script a copy, so changes to the script's array leave this one as it is.
	/// </summary>
	public static readonly int[] Prices = { 0, 500, 3000 };

	static Transform Camera()
	{
		GameObject c = GameScene.Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
		c.AddComponent<Camera>().orthographic = true;
		return c.transform;
	}

	// A tap target at (x, y) in world units from the screen's centre (1 unit is 72 pixels).
	public static GameObject Button(string name, float x, float y, Transform parent = null)
	{
		GameObject g = GameScene.Obj(name, parent, new Vector3(x, y, 0));
		// At 72 pixels per unit, the box is 108 pixels square.
		GameScene.Box(g, new Vector3(1.5f, 1.5f, 1), false);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	static GameObject Art(string name)
	{
		// At z 20, art lies behind the buttons at z 0 as seen from the camera at z -10.
		GameObject g = GameScene.Obj(name, null, new Vector3(0, 0, 20));
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	public static void Menu()
	{
		Camera();
		GameObject m = GameScene.Obj("MenuPage");
		m.AddComponent<AudioSource>();
		MenuPage p = m.AddComponent<MenuPage>();
		p.title = Art("title");
		p.Player = Art("Player");
		p.Gplus = Art("Gplus");
		p.FBShare = Button("FBShare", -7, 3);
		p.Settings = Button("Settings", -7, -3);
		p.SettingsPop = Art("SettingsPop");
		p.settingsPatch = Art("settingsPatch");
		p.SettingsClose = Button("sttingClose", -7, 0, p.settingsPatch.transform);
		p.audioBtn = Button("mute", -5, -3);
		mute mu = p.audioBtn.AddComponent<mute>();
		// Named sprites let a test tell which of the two sprites the mute button shows.
		mu.muteTex = new Sprite { name = "muteTex" };
		mu.unMuteTex = new Sprite { name = "unMuteTex" };
		p.MgBtn = Button("moregames", -3, -3);
		p.MgBtn.AddComponent<moregamesBtn>();
		p.Lboard = Button("Lboards", 3, -3);
		p.Achievments = Button("Acivements", 5, -3);
		p.playBtn = Button("PlayButton", 0, 0);
		p.Mg = Art("Mg");
		p.Menu_BG = new AudioClip { name = "Menu_BG" };
		p.title1 = Art("title1");
		p.title2 = Art("title2");
		p.title3 = Art("title3");
		p.title4 = Art("title4");
		p.bg1 = Art("bg1");
		// Only these three buttons are listed here. The others are reached through their own
		// fields.
		p.allElements = new[] { p.playBtn, p.Lboard, p.Achievments };
	}

	// The settings page of the settings script (its mute button is a GUI texture).
	public static void Settings()
	{
		Camera();
		GameScene.Gui("mute", null);
		Button("Home", -3, 0);
		Button("Mg", 3, 0);
		GameScene.Obj("settings").AddComponent<settings>();
	}

	public static void Loading()
	{
		GameScene.Obj("Loading").AddComponent<Loading>();
	}

	public static void ModeSelection()
	{
		Camera();
		GameObject m = GameScene.Obj("MultiSetup");
		m.AddComponent<MultiSetup>();
		m.AddComponent<GSConfig>();
		gameModeSelection g = m.AddComponent<gameModeSelection>();
		g.bg1 = Art("bg1");
		string[] names = { "back", "missions", "singlePlayer", "invitations", "runWithFriends", "runWithFriends4", "quickRun" };
		g.allElements = new GameObject[names.Length];
		// Seven buttons 2 units apart, from x -6 to 6.
		for (int i = 0; i < names.Length; i++) g.allElements[i] = Button(names[i], -6 + 2 * i, 0);
	}

	public static void CharacterSelection()
	{
		Transform cam = Camera();
		GameObject c = GameScene.Obj("characterSelection");
		characterSelTween t = c.AddComponent<characterSelTween>();
		t.rayTargetCam = cam.GetComponent<Camera>();
		t.MainChars = new GameObject[Prices.Length];
		t.charNamesArray = new string[Prices.Length];
		for (int i = 0; i < Prices.Length; i++)
		{
			// Characters are 6 units apart on x. The first sits on pointToPlace and the second on
			// pointToPlaceRight.
			t.MainChars[i] = GameScene.Obj("Player" + (i + 1), null, new Vector3(6 * i, -1, 20));
			t.charNamesArray[i] = "Runner" + (i + 1);
		}
		// A copy, so the script's price array and the shared Prices stay separate.
		t.priceArray = (int[])Prices.Clone();
		t.pointToPlace = GameScene.Obj("pointToPlace", null, new Vector3(0, -1, 20));
		t.pointToPlaceLeft = GameScene.Obj("pointToPlaceLeft", null, new Vector3(-6, -1, 20));
		t.pointToPlaceRight = GameScene.Obj("pointToPlaceRight", null, new Vector3(6, -1, 20));
		t.playOrBuy = Button("playOrBuys", 0, -3);
		t.playTexture = new Sprite { name = "play" };
		t.buyTexture = new Sprite { name = "buy" };
		t.prices = GameScene.Text("prices", c.transform);
		t.charNames = GameScene.Text("charNames", c.transform);
		t.TotalCoins = GameScene.Text("TotalCoins", c.transform);
		t.totalCoinsPatch = Art("totalCoinsPatch");
		t.prevButton = Button("prevBtn", -6, 0);
		t.nextButton = Button("nextBtn", 6, 0);
		t.notEnoughCoins = Art("notEnoughCoins");
		t.charUnlockedPop = Art("charUnlockedPop");
		t.charUnlockedTxt = GameScene.Text("charUnlockedTxt", t.charUnlockedPop.transform);
		t.dummyBg = Art("dummyBg");
		t.charLoader = Art("charLoader");
		// The loader starts hidden.
		t.charLoader.SetActive(false);
		Button("home", -7, 4);
		// Home is both a box button in the scene and a GUI texture held by the script.
		t.home = GameScene.Gui("homeTex", c.transform);
		Button("backBbtn", -5, 4);
		Button("StoreButton", 7, 4);
		t.MenuBGClip = new AudioClip { name = "MenuBG" };
		t.swipeCharSound = new AudioClip { name = "swipe" };
		t.allElements = new[] { t.playOrBuy, t.nextButton };
	}

	public static readonly string[] Packs = { "ProPackBuy", "BoosterPackBuy", "SuperPackBuy", "MegaPackBuy", "UltraPackBuy", "SuperSurplusPackBuy", "SuperSmashPackBuy", "MiniKeysPackBuy", "MegaKeysPackBuy" };

	public static void Store()
	{
		Camera();
		GameObject s = GameScene.Obj("Store");
		s.AddComponent<storeTween>();
		GameObject list = GameScene.Obj("packs", null, new Vector3(0, -4, 0));
		// Nine pack buttons 2 units apart, from x -8 to 8, under "packs" at y -4.
		for (int i = 0; i < Packs.Length; i++) Button(Packs[i], -8 + 2 * i, 0, list.transform);
		Button("Recommend", -4, 3);
		Button("Share", 0, 3);
		Button("invite", 4, 3);
		Button("Home", 7, 4).AddComponent<HomeOnDown>();
		s.AddComponent<StoreDrag>().dragObj = list;
		GUITexture touch = GameScene.Gui("Touch_tex", null);
		// GUITexture positions are in viewport units, so (0.5, 0.5) is the screen centre.
		touch.transform.position = new Vector3(0.5f, 0.5f, 0);
		s.AddComponent<store_tweener>().TargetObject = GameScene.Obj("storeList");
		s.AddComponent<objectsSlide>().targetObj = GameScene.Obj("slider");
		AlertPopUp a = s.AddComponent<AlertPopUp>();
		a.alertPop = Art("alertPop");
		a.AlertTxt = GameScene.Text("AlertTxt", a.alertPop.transform);
		// The alert starts hidden.
		a.alertPop.SetActive(false);
	}

	// The kept managers, then the given scene loaded.
	public static void Start(string scene)
	{
		Host.Scene("Menu", Menu);
		Host.Scene("LoadingScene", Loading);
		Host.Scene("selectYourGameMode", ModeSelection);
		Host.Scene("characterSelection", CharacterSelection);
		Host.Scene("StorePage", Store);
		// These two scenes are registered empty so loads into them succeed.
		Host.Scene("Game_Single", () => { });
		Host.Scene("LevelSelection", () => { });
		Host.Build(GameScene.Managers);
		// One step lets the managers start before the first scene loads over them.
		Host.Step();
		Application.LoadLevel(scene);
		Host.Step(2);
	}
}
