// Stand-in for the Unity engine's state-only components and assets (renderers, materials, textures, GUI
// textures and texts, audio, animator, particles, lights, joints, fonts) and the attributes the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 2, height = 2;
	}

	public class Texture2D : Texture
	{
		internal byte[] encoded;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Reads the size of a PNG; the pixels are kept as they came (no decoding is needed here).
		public bool LoadImage(byte[] data)
		{
			// Only PNG data loads here, and only the size in its header is read; Unity's LoadImage
			// also accepts JPEG and decodes the pixels into the texture.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			encoded = data;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
		public void Apply() { }
	}


	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Color color = Color.white;
		internal Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material m)
		{
			name = m.name; mainTexture = m.mainTexture; mainTextureOffset = m.mainTextureOffset;
			mainTextureScale = m.mainTextureScale; color = m.color;
			props = new Dictionary<string, object>(m.props);
		}
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) ? (float)v : 0; }
		public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else props[n] = t; }
		public void SetTextureOffset(string n, Vector2 o) { if (n == "_MainTex") mainTextureOffset = o; else props[n + "_Offset"] = o; }
		public Vector2 GetTextureOffset(string n) { object v; return n == "_MainTex" ? mainTextureOffset : props.TryGetValue(n + "_Offset", out v) ? (Vector2)v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		/// <summary>
		/// material and sharedMaterial return the same object; in Unity, reading material makes a
		/// copy for this renderer, so changes through it no longer reach other renderers.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material sharedMaterial { get { return materials[0]; } set { materials[0] = value; } }
		/// <summary>
		/// The box is the transform's position and lossy scale, not the world-space extent of the
		/// mesh that Unity gives.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
	}
	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	// GUITexture: a texture drawn in screen space; its transform's x and y are viewport coordinates.
	public class GUIElement : Behaviour
	{
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			// A GUIText's rect has zero width and height here, where Unity measures the drawn
			// text.
			Rect inset = this is GUITexture ? ((GUITexture)this).pixelInset : ((GUIText)this).pixelOffsetRect;
			return new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height);
		}
		public bool HitTest(Vector3 screenPoint) { return gameObject.activeInHierarchy && enabled && GetScreenRect().Contains(screenPoint); }
		public bool HitTest(Vector3 screenPoint, Camera c) { return HitTest(screenPoint); }
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Material material = new Material();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Vector2 pixelOffset;
		internal Rect pixelOffsetRect { get { return new Rect(pixelOffset.x, pixelOffset.y, 0, 0); } }
		public TextAnchor anchor;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor anchor;
	}

	public class Font : Object { public Material material = new Material(); }

	public class AudioClip : Object
	{
		public float length;
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float volume = 1, pitch = 1;
		internal bool playing;
		public bool isPlaying { get { return playing && clip != null; } }
		public void Play() { playing = true; }
		public void Play(ulong delay) { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
		public void PlayOneShot(AudioClip c, float v) { lastOneShot = c; }
		public AudioClip lastOneShot;
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && v is bool && (bool)v; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) && v is float ? (float)v : 0; }
		/// <summary>
		/// The state name is stored as a parameter named state; Unity's Play switches the
		/// controller to that state instead.
		/// </summary>
		public void Play(string state) { parameters["state"] = state; }
	}
	public class Animation : Behaviour
	{
		public bool isPlaying;
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string n) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		internal bool playing;
		public bool isPlaying { get { return playing; } }
		public bool loop = true;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
		public void Emit(int n) { }
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Joint : Component
	{
		public Vector3 anchor, axis;
	}
	public class HingeJoint : Joint
	{
		public float angle, velocity;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
