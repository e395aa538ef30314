// Host API of the engine stand-in (not Unity's): what the Unity player would do for the game, done by
// the example and the tests: reset, build scenes, step frames, feed pointer, keys and tilt, read results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Each Step advances time by this fixed 0.02 s, whereas the Unity player's frame time
		/// varies with the device; Run(0.6f) therefore always steps exactly 30 frames.
		/// </summary>
		public const float FrameTime = 0.02f;
		public static bool Echo = true;
		public static readonly List<string> Log = new List<string>();
		static readonly List<Action> later = new List<Action>();

		public static void Reset()
		{
			Engine.Reset();
			Engine.ResetClock();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.values.Clear();
			Resources.registered.Clear();
			GUI.Reset();
			Physics.Reset();
			Random.Reset();
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
			Application.openedUrls.Clear();
			AudioListener.volume = 1;
			UnityEngine.Screen.width = 1280; UnityEngine.Screen.height = 720;
			lock (later) later.Clear();
			Log.Clear();
			FB.ResetStandIn(); Facebook.FBComponentFactory.ResetStandIn(); Facebook.FBGraph.ResetStandIn();
			Parse.ParseStandIn.ResetStandIn();
			PlayGameServices.ResetStandIn(); GPGManager.ResetStandIn(); GPGMultiplayer.ResetStandIn(); GPGMultiplayerManager.ResetStandIn();
			GoogleIAB.ResetStandIn(); GoogleIABManager.ResetStandIn(); Analytics.ResetStandIn();
			gameConfigs.ResetStandIn(); GameConfigs2015.ResetStandIn(); AutoFade.ResetStandIn();
		}

		// ---- log ----
		internal static void Write(LogType type, object message)
		{
			string s = (type == LogType.Log ? "" : type + ": ") + message;
			lock (Log) Log.Add(s);
			if (Echo) Console.WriteLine(s);
		}
		public static IEnumerable<string> Errors { get { lock (Log) return Log.Where(l => l.StartsWith("Error: ") || l.StartsWith("Exception: ")).ToList(); } }
		public static IList<string> OpenedUrls { get { return Application.openedUrls; } }
		public static IList<string> Drawn { get { return GUI.drawn; } }

		// ---- asynchronous answers of stand-ins, delivered at the start of the next frame ----
		public static void Later(Action a) { lock (later) later.Add(a); }
		internal static void RunLater()
		{
			List<Action> now;
			lock (later) { now = later.ToList(); later.Clear(); }
			foreach (Action a in now)
			{
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		// ---- scenes and assets ----
		public static void Scene(string name, Action build)
		{
			Engine.scenes[name] = build;
			if (!Engine.levels.Contains(name)) Engine.levels.Add(name);
		}
		public static void LoadScene(string name) { Engine.LoadNow(name); }
		public static void Build(Action build)
		{
			Engine.BeginBuild();
			try { build(); } finally { Engine.EndBuild(); }
		}
		public static GameObject Prefab(string resourcePath, Func<GameObject> build)
		{
			Engine.prefabMode = true;
			GameObject g;
			try { g = build(); } finally { Engine.prefabMode = false; }
			if (resourcePath != null) Resources.registered[resourcePath] = g;
			return g;
		}

		// ---- time ----
		public static void Step() { Engine.Frame(FrameTime); }
		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }
		public static void Run(float seconds) { Step((int)Math.Round(seconds / FrameTime)); }
		public static void RunUntil(Func<bool> done, float maxSeconds)
		{
			for (int i = 0; i < maxSeconds / FrameTime && !done(); i++) Step();
		}

		// ---- pointer, keys, tilt ----
		public static void Screen(int width, int height) { UnityEngine.Screen.width = width; UnityEngine.Screen.height = height; }
		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held[0] = true; Input.down[0] = true;
		}
		public static void Drag(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void Release() { Input.held[0] = false; Input.up[0] = true; }
		public static void Tap(float x, float y) { Press(x, y); Step(); Release(); Step(); }
		// Taps the GUI position (y from the top), as OnGUI rects count it.
		public static void TapGui(float x, float y) { Tap(x, UnityEngine.Screen.height - y); }
		public static Vector3 ScreenPointOf(GameObject g)
		{
			GUIElement e = g.GetComponent<GUIElement>();
			if (e != null) { Rect r = e.GetScreenRect(); return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0); }
			Camera c = Camera.main;
			return c == null ? Vector3.zero : c.WorldToScreenPoint(g.transform.position);
		}
		public static void Tap(GameObject g) { Vector3 p = ScreenPointOf(g); Tap(p.x, p.y); }
		public static void Swipe(float dx, float dy) { Swipe(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, dx, dy, 4); }
		public static void Swipe(float x, float y, float dx, float dy, int frames)
		{
			Press(x, y);
			Step();
			for (int i = 1; i <= frames; i++) { Drag(x + dx * i / frames, y + dy * i / frames); Step(); }
			Release();
			Step();
		}
		public static void KeyDown(KeyCode k) { Input.keys.Add(k); Input.keysDown.Add(k); }
		public static void KeyUp(KeyCode k) { Input.keys.Remove(k); }
		public static void Key(KeyCode k) { KeyDown(k); Step(); KeyUp(k); Step(); }
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
	}
}
