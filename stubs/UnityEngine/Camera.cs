// Stand-in for the Unity engine's Camera (a simple orthographic mapping around the camera) and
// immediate-mode GUI (buttons answer the host's press of this frame; labels are recorded).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public bool orthographic;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		/// <summary>
		/// Every camera maps screen to world as an orthographic view over the whole screen,
		/// ignoring orthographic, fieldOfView and rect; a Unity perspective camera instead projects
		/// through its field of view, and rect limits Unity's mapping to the camera's viewport.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float k = UnitsPerPixel;
			return transform.position + transform.right * ((s.x - Screen.width / 2f) * k) + transform.up * ((s.y - Screen.height / 2f) * k) + transform.forward * s.z;
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float k = UnitsPerPixel;
			return new Vector3(Vector3.Dot(d, transform.right) / k + Screen.width / 2f, Vector3.Dot(d, transform.up) / k + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}

	public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public Font font;
		public GUIStyle() { }
		/// <summary>
		/// Only these fields are copied, and hover and active stay fresh; Unity's copy constructor
		/// copies every setting.
		/// </summary>
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; font = other.font; normal.textColor = other.normal.textColor; normal.background = other.normal.background; } }
	}



	public static class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		internal static List<string> drawn = new List<string>();

		internal static void Reset() { color = backgroundColor = contentColor = Color.white; drawn.Clear(); enabled = true; }
		internal static void BeginFrame() { drawn = new List<string>(); }

		// GUI rects count y from the top of the screen. A button fires on the release of a press
		// that began on it; a repeat button fires while held on it.
		static bool Pressed(Rect r, bool repeat)
		{
			bool now = repeat ? Input.held[0] : Input.up[0] && r.Contains(InGui(Input.pressPosition));
			return enabled && now && r.Contains(InGui(Input.mousePosition));
		}
		static Vector2 InGui(Vector3 p) { return new Vector2(p.x, Screen.height - p.y); }
		static void Record(string kind, string text) { drawn.Add(kind + ":" + (text ?? "")); }

		public static bool Button(Rect r, string text) { Record("Button", text); return Pressed(r, false); }
		public static bool Button(Rect r, string text, GUIStyle s) { Record("Button", text); return Pressed(r, false); }
		public static bool Button(Rect r, Texture t) { Record("Button", t == null ? "" : t.name); return Pressed(r, false); }
		public static bool Button(Rect r, Texture t, GUIStyle s) { Record("Button", t == null ? "" : t.name); return Pressed(r, false); }
		public static bool RepeatButton(Rect r, string text) { Record("RepeatButton", text); return Pressed(r, true); }
		public static bool RepeatButton(Rect r, string text, GUIStyle s) { Record("RepeatButton", text); return Pressed(r, true); }
		public static void Label(Rect r, string text) { Record("Label", text); }
		public static void Label(Rect r, string text, GUIStyle s) { Record("Label", text); }
		public static void Label(Rect r, Texture t) { Record("Label", t == null ? "" : t.name); }
		public static void Label(Rect r, Texture t, GUIStyle s) { Record("Label", t == null ? "" : t.name); }
		public static void Box(Rect r, string text) { Record("Box", text); }
		public static void Box(Rect r, string text, GUIStyle s) { Record("Box", text); }
		public static void DrawTexture(Rect r, Texture t) { Record("Texture", t == null ? "" : t.name); }
		/// <summary>
		/// Text and slider values come back unchanged because these controls take no input, where
		/// Unity's controls apply the user's typing and dragging.
		/// </summary>
		public static string TextField(Rect r, string text) { Record("TextField", text); return text; }
		public static string TextField(Rect r, string text, GUIStyle s) { Record("TextField", text); return text; }
		public static float HorizontalSlider(Rect r, float v, float min, float max) { Record("Slider", v.ToString()); return v; }
		public static bool Toggle(Rect r, bool v, string text) { Record("Toggle", text); return Pressed(r, false) ? !v : v; }
	}
}
