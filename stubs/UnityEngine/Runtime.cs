// Stand-in for the Unity engine's runtime services: Time, Screen, Input, PlayerPrefs, SystemInfo, Debug,
// Application (scenes), Resources, WWW and the device bridge (AndroidJavaClass).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		static float scaledDelta, scaledTime;
		internal static bool inFixed;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
		public static float time { get { return scaledTime; } }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			realtimeSinceStartup += dt;
			scaledDelta = dt * timeScale;
			scaledTime += scaledDelta;
			frameCount++;
		}
		internal static void Reset()
		{
			scaledDelta = scaledTime = 0; timeScale = 1; fixedDeltaTime = 0.02f;
			unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0;
		}
	}


	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here; Unity reports the actual screen or window resolution.
		/// </summary>
		public static int width = 1280, height = 720;
		public static int sleepTimeout = -2;
	}

	public enum KeyCode { None, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space = 32, Return = 13, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		internal static Vector3 pressPosition;
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;
		static GameObject mouseTarget;

		public static bool GetMouseButton(int b) { return held[b]; }
		public static bool GetMouseButtonDown(int b) { return down[b]; }
		public static bool GetMouseButtonUp(int b) { return up[b]; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }

		internal static void Reset()
		{
			held = new bool[3]; down = new bool[3]; up = new bool[3];
			keys.Clear(); keysDown.Clear();
			mousePosition = Vector3.zero; acceleration = Vector3.zero; multiTouchEnabled = true; mouseTarget = null;
		}
		internal static void EndFrame()
		{
			down = new bool[3]; up = new bool[3];
			keysDown.Clear();
		}
		internal static GameObject UnderPointer()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit, float.PositiveInfinity, -1, true)) return null;
			return hit.collider.gameObject;
		}
		internal static void SendMouseMessages()
		{
			if (down[0])
			{
				pressPosition = mousePosition;
				mouseTarget = UnderPointer();
				if (mouseTarget != null) mouseTarget.SendMessage("OnMouseDown");
			}
			if (up[0] && mouseTarget != null)
			{
				GameObject t = mouseTarget;
				mouseTarget = null;
				if (t) t.SendMessage("OnMouseUp");
				if (t && UnderPointer() == t) t.SendMessage("OnMouseUpAsButton");
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which writes them to
		/// persistent storage.
		/// </summary>
		internal static System.Collections.Concurrent.ConcurrentDictionary<string, object> values = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
		public static int GetInt(string k) { return GetInt(k, 0); }
		public static int GetInt(string k, int d) { object v; return values.TryGetValue(k, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string k) { return GetFloat(k, 0); }
		public static float GetFloat(string k, float d) { object v; return values.TryGetValue(k, out v) && v is float ? (float)v : d; }
		public static string GetString(string k) { return GetString(k, ""); }
		public static string GetString(string k, string d) { object v; return values.TryGetValue(k, out v) && v is string ? (string)v : d; }
		public static void SetInt(string k, int v) { values[k] = v; }
		public static void SetFloat(string k, float v) { values[k] = v; }
		public static void SetString(string k, string v) { values[k] = v; }
		public static bool HasKey(string k) { return values.ContainsKey(k); }
		// Host side: what the game has saved.
		public static IDictionary<string, object> All() { return new Dictionary<string, object>(values); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed value in this stub; Unity derives the identifier from the device.
		/// </summary>
		public static string deviceUniqueIdentifier = "3f2a9c7e5b1d4068a9e2c7b5d3f1e0a4";
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object m) { Host.Write(LogType.Log, m); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogWarning(object m) { Host.Write(LogType.Warning, m); }
		public static void LogWarning(object m, Object context) { LogWarning(m); }
		public static void LogError(object m) { Host.Write(LogType.Error, m); }
		public static void LogError(object m, Object context) { LogError(m); }
		public static void LogException(Exception e) { Host.Write(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		/// <summary>
		/// The debug drawing calls have empty bodies; in Unity they draw lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color c) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color c, float d) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public float progress;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isPlaying = true;
		internal static List<string> openedUrls = new List<string>();

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = index >= 0 && index < Engine.levels.Count ? Engine.levels[index] : index.ToString(); }
		/// <summary>
		/// The operation comes back already done with progress 1, while in Unity an asynchronous
		/// load finishes over later frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation { isDone = true, progress = 1 }; }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation { isDone = true, progress = 1 }; }
		public static float GetStreamProgressForLevel(string name) { return 1; }
		public static float GetStreamProgressForLevel(int index) { return 1; }
		/// <summary>
		/// No browser is opened; the address is only recorded and logged, unlike Unity, which hands
		/// it to the system.
		/// </summary>
		public static void OpenURL(string url) { openedUrls.Add(url); Host.Write(LogType.Log, "OpenURL " + url); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (registered.TryGetValue(path, out o)) return type.IsInstanceOfType(o) ? o : null;
			// Unlike Unity, which loads assets packed at build time, this stub reads loose files
			// from a Resources folder beside the program, making a texture from .png or .jpg and a
			// text asset from anything else.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			if (file.EndsWith(".png") || file.EndsWith(".jpg"))
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(File.ReadAllBytes(file));
				t.name = Path.GetFileNameWithoutExtension(file);
				return type.IsInstanceOfType(t) ? t : null;
			}
			TextAsset a = new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file));
			a.name = Path.GetFileNameWithoutExtension(file);
			return type.IsInstanceOfType(a) ? a : null;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return registered.Where(kv => kv.Key.StartsWith(path)).Select(kv => kv.Value).OfType<T>().ToArray();
		}
	}

	public class TextAsset : Object
	{
		string content; byte[] data;
		public TextAsset() { content = ""; data = new byte[0]; }
		public TextAsset(string text) { content = text; data = System.Text.Encoding.UTF8.GetBytes(text); }
		internal TextAsset(string text, byte[] bytes) { content = text; data = bytes; }
		public string text { get { return content; } }
		public byte[] bytes { get { return data; } }
	}

	// Reads file:// URLs from disk and http(s) only from this machine; any other host fails at once, unsent.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string address;
		volatile bool done;
		byte[] data;
		string err;
		Texture2D tex;

		public WWW(string url)
		{
			address = url;
			Uri uri;
			if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri)) { Fail("Malformed URL"); return; }
			if (uri.IsFile)
			{
				try { data = File.ReadAllBytes(uri.LocalPath); } catch (Exception e) { err = e.Message; }
				done = true;
				return;
			}
			if ((uri.Scheme != "http" && uri.Scheme != "https") || !(uri.IsLoopback || uri.Host == "localhost"))
			{
				Fail("Cannot resolve destination host");
				return;
			}
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await client.GetAsync(uri);
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { err = e.Message; }
				done = true;
			});
		}
		void Fail(string message) { err = message; done = true; }
		public string url { get { return address; } }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps from 0 to 1 in this stub; Unity's reports partial download progress.
		/// </summary>
		public float progress { get { return done ? 1 : 0; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				if (tex == null) { tex = new Texture2D(2, 2); if (done && data != null) tex.LoadImage(data); }
				return tex;
			}
		}
		public void Dispose() { }
	}


	// The device bridge: calls do nothing and return the default (an empty string for string).
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		public void CallStatic(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args) { return typeof(T) == typeof(string) ? (T)(object)"" : default(T); }
	}
}
