// The start: builds the single-player game scene, runs it, feeds one swipe a second (L, R, U, D) and
// prints each second the lane, height, distance, coins and keys, then what the run left in PlayerPrefs.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Echo = args.Contains("-v");
		string[] swipes = args.Where(a => a != "-v").SelectMany(a => a.ToUpperInvariant().Where(char.IsLetter)).Select(c => c.ToString()).ToArray();
		Host.Reset();
		// The device of a player who has been through the tutorial once.
		PlayerPrefsX.SetBool(GameEnums.canShowHelp, false);
		GameScene.Start();
		int seconds = Math.Max(8, swipes.Length + 4);
		for (int s = 0; s < seconds; s++)
		{
			Host.Run(0.5f);
			if (s < swipes.Length) Swipe(swipes[s]);
			Host.RunUntil(() => Time.frameCount % 50 == 1, 1);
			Report(s + 1, s < swipes.Length ? swipes[s] : "-");
		}
		Console.WriteLine("PlayerPrefs after the run:");
		foreach (var kv in PlayerPrefs.All().OrderBy(k => k.Key)) Console.WriteLine("  " + kv.Key + " = " + kv.Value);
		foreach (string e in Host.Errors.Distinct()) Console.WriteLine("logged " + e.Split('\n')[0]);
		return 0;
	}

	static void Swipe(string s)
	{
		float d = Screen.width / 5f;
		if (s == "L") Host.Swipe(-d, 0);
		else if (s == "R") Host.Swipe(d, 0);
		else if (s == "U") Host.Swipe(0, d);
		else if (s == "D") Host.Swipe(0, -d);
	}

	static void Report(int second, string swipe)
	{
		PlyerMStright p = PlyerMStright.playerStraight;
		Gui_PlayArea gui = Gui_PlayArea.gui;
		if (p == null || gui == null)
		{
			Console.WriteLine(second + "s: scene " + Application.loadedLevelName);
			return;
		}
		Console.WriteLine(string.Format("{0,3}s swipe {1}  lane {2}  x {3,6:0.0}  height {4,5:0.0}  distance {5}  coins {6}  keys {7}{8}",
			second, swipe, p.currentIndex, p.myplayer.transform.position.x, p.myplayer.transform.position.y,
			gui.distanceTxt.text, gui.coinsTxt.text, PlayerPrefs.GetInt(GameEnums.Keys), p.StopRun ? "  (stopped)" : ""));
	}
}
