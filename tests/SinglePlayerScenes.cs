// Scenes of the single-player tests: the example's game scene with a run's extra objects, the
// game-over scene ("TryAgain", levelFail) and the loading scene its buttons go through.
using System;
using System.Linq;
using UnityEngine;

public static class SinglePlayerScenes
{
	// Starts the game with the extra objects built into its scene and returns the runner.
	public static PlyerMStright Start(Action extra = null)
	{
		GameScene.Start();
		if (extra != null) Host.Build(extra);
		Host.Scene("TryAgain", TryAgain);
		Host.Scene("LoadingScene", () => GameScene.Obj("Loading").AddComponent<Loading>());
		Host.RunUntil(() => PlyerMStright.playerStraight != null, 1);
		return PlyerMStright.playerStraight;
	}

	// The game-over page: its texts, the three play buttons it arranges and the other buttons it
	// tells apart by name, in a row in front of the main camera.
	public static void TryAgain()
	{
		GameObject cam = GameScene.Obj("Main Camera", null, Vector3.zero, "MainCamera");
		cam.AddComponent<Camera>().orthographic = true;
		GameObject page = GameScene.Obj("levelFail");
		levelFail lf = page.AddComponent<levelFail>();
		lf.highTxt = GameScene.Text("highTxt", page.transform);
		lf.Distance = GameScene.Text("Distance", page.transform);
		lf.Coins = GameScene.Text("Coins", page.transform);
		lf.bg1 = GameScene.Obj("bg1", page.transform);
		lf.allElements = new GameObject[0];
		string[] names = { "replay", "missions", "CharSelection", "home", "mg", "achievs", "LB", "Mode" };
		GameObject[] buttons = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			buttons[i] = GameScene.Obj(names[i], page.transform, new Vector3(-7 + i * 2, -3, 10));
			GameScene.Box(buttons[i], new Vector3(1.5f, 1.5f, 1), false);
		}
		lf.Buttons = new[] { buttons[0], buttons[1], buttons[2] };
	}

	// Taps an object of the HUD's pause screen or continue popup, which sit in front of the UI camera.
	public static void TapUi(string name)
	{
		Vector3 p = Gui_PlayArea.gui.UICamera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Host.Tap(p.x, p.y);
	}

	// The HUD's pause button (OnGUI, y from the top).
	public static void TapPause()
	{
		Host.TapGui(Screen.width / 2.2f + Screen.width / 20f, Screen.width / 20f);
	}
}
