// The engine's part of the online races: the mode selection and character selection scenes, the
// "Game" race scene (the single-player scene plus the finish line and the podium), the racer
// prefabs "Player1".."Player4", the computer rivals "AIPLAYER1".."AIPLAYER10" and the minimap "Point".
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Object = UnityEngine.Object;

public static class RaceScenes
{
	public const float EndZ = 320f;

	static GameObject Button(string name, float x, float y)
	{
		GameObject b = GameScene.Obj(name, null, new Vector3(x, y, 10));
		GameScene.Box(b, new Vector3(2, 2, 1), false);
		return b;
	}

	static Camera MainCamera()
	{
		return GameScene.Obj("Main Camera", null, Vector3.zero, "MainCamera").AddComponent<Camera>();
	}

	public static void ModeSelection()
	{
		MainCamera();
		GameScene.Obj("GSConfig").AddComponent<GSConfig>();
		GameScene.Obj("MultiSetup").AddComponent<MultiSetup>();
		Button("runWithFriends", -4, 0);
		Button("runWithFriends4", 0, 0);
		Button("quickRun", 4, 0);
	}

	public static void CharacterSelection()
	{
		characterSelTween c = GameScene.Obj("characterSelTween").AddComponent<characterSelTween>();
		c.rayTargetCam = MainCamera();
		c.MainChars = new[] { GameScene.Obj("char1"), GameScene.Obj("char2") };
		c.priceArray = new[] { 0, 500 };
		c.charNamesArray = new[] { "Runner", "Racer" };
		c.prices = GameScene.Text("prices", null);
		c.charNames = GameScene.Text("charNames", null);
		c.TotalCoins = GameScene.Text("TotalCoins", null);
		c.charUnlockedTxt = GameScene.Text("charUnlockedTxt", null);
		c.home = GameScene.Gui("home", null);
		c.playOrBuy = Button("playOrBuys", 0, -3);
		c.playOrBuy.AddComponent<SpriteRenderer>();
		c.playTexture = new Sprite { name = "play" };
		c.buyTexture = new Sprite { name = "buy" };
		c.prevButton = Button("prevBtn", -4, 0);
		c.nextButton = Button("nextBtn", 4, 0);
		c.notEnoughCoins = GameScene.Obj("notEnoughCoins");
		c.charUnlockedPop = GameScene.Obj("charUnlockedPop");
		c.dummyBg = GameScene.Obj("dummyBg");
		c.charLoader = GameScene.Obj("charLoader");
		c.allElements = new GameObject[0];
	}

	// The single-player scene with the finish line and four podium places; the ground reaches the
	// peers' start places (x 22).
	public static void Race()
	{
		GameScene.GameSingle();
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Ground")) g.GetComponent<BoxCollider>().size += new Vector3(24, 0, 0);
		SmoothFollowCs follow = Object.FindObjectOfType<SmoothFollowCs>();
		follow.rankspos = Enumerable.Range(0, 4).Select(i => GameScene.Obj("rankpos" + i, null, new Vector3(i * 5, 5, 900)).transform).ToArray();
		GameObject end = GameScene.Obj("TheEnd", null, new Vector3(0, 2, EndZ), "TheEnd");
		GameScene.Box(end, new Vector3(40, 10, 2), true);
	}

	// The race with an obstacle in the middle lane and, further on, no ground under the left and
	// middle lanes (water: a trigger without the Ground tag above the track).
	public static void RivalCourse()
	{
		Race();
		GameScene.Obstacle(0, 150);
		GameObject water = GameScene.Obj("water", null, new Vector3(-6, 0.25f, 250));
		GameScene.Box(water, new Vector3(23, 0.5f, 30), true);
	}

	// A racer: the local runner (PlyerMStright) or, switched by LoopTrackCs, a peer's Opponent.
	public static GameObject Racer(string name)
	{
		GameObject root = GameScene.PlayerPrefab(name);
		Object.DestroyImmediate(root.GetComponent<AIPlayerController>());
		Opponent o = root.GetComponent<Opponent>();
		o.myPlayerPos = new float[] { -11, 0, 11 };
		o.opponentArrow = GameScene.Obj("opponentArrow", o.myplayer.transform);
		o.myplayer.layer = 10;
		return root;
	}

	// The computer rival: AIPlayerController with its front, left and right probes under the body.
	public static GameObject Rival(string name)
	{
		GameObject root = GameScene.PlayerPrefab(name);
		Object.DestroyImmediate(root.GetComponent<PlyerMStright>());
		Object.DestroyImmediate(root.GetComponent<Opponent>());
		AIPlayerController ai = root.GetComponent<AIPlayerController>();
		ai.enabled = true;
		ai.PlayerVelocity = 80;
		ai.myPlayerPos = new float[] { -11, 0, 11 };
		ai.playerArrow = GameScene.Obj("playerArrow", ai.myplayer.transform);
		ai.myplayer.layer = 11;
		AITriggerCheck front = Probe("front", ai.myplayer.transform, 0);
		front.isFront = true;
		front.leftTrigger = Probe("left", ai.myplayer.transform, -11).gameObject;
		front.leftTrigger.GetComponent<AITriggerCheck>().isLeft = true;
		front.rightTrigger = Probe("right", ai.myplayer.transform, 11).gameObject;
		front.rightTrigger.GetComponent<AITriggerCheck>().isRight = true;
		return root;
	}

	static AITriggerCheck Probe(string name, Transform body, float x)
	{
		GameObject p = GameScene.Obj(name, body, new Vector3(x, 0, 20));
		p.AddComponent<Rigidbody>().isKinematic = true;
		GameScene.Box(p, new Vector3(2, 2, 2), true);
		return p.AddComponent<AITriggerCheck>();
	}

	// Registers the racers, the scenes and the kept managers, then opens mode selection.
	public static void Start()
	{
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		for (int i = 1; i <= 4; i++)
		{
			string n = "Player" + i;
			Host.Prefab(n, () => Racer(n));
		}
		for (int i = 1; i <= 10; i++)
		{
			string n = "AIPLAYER" + i;
			Host.Prefab(n, () => Rival(n));
		}
		// The project's layer matrix: racers (layer 10) pass through each other.
		Physics.IgnoreLayerCollision(10, 10);
		Host.Prefab("Point", () => GameScene.Gui("Point", null, 20, 20).gameObject);
		Host.Scene("selectYourGameMode", ModeSelection);
		Host.Scene("characterSelection", CharacterSelection);
		Host.Scene("Game", Race);
		Host.Build(() => { GameScene.Managers(); GameObject.Find("timerPop").SetActive(false); });
		Host.Step();
		Application.LoadLevel("selectYourGameMode");
		Host.Step();
	}
}
