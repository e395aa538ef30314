// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Engine.ScheduleDestroy(o, t); }
		public static void DestroyImmediate(Object o) { if (!IsNull(o)) Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, position, rotation);
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			if (t == typeof(GameObject) || t.IsSubclassOf(typeof(GameObject)))
				return Engine.SceneObjects().Where(g => g.activeInHierarchy).ToArray();
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool inScene;
		internal bool keep;
		internal bool visibleSent;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			inScene = !Engine.prefabMode;
			Engine.Register(this);
			AddComponentInternal(new Transform());
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return activeSelfValue && (p == null || p.gameObject.activeInHierarchy);
			}
		}
		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.AllInTree()) t.gameObject.SetActive(value);
		}

		internal Component AddComponentInternal(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			AddComponentInternal(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public Component AddComponent(string typeName) { return AddComponent(Engine.FindType(typeName)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public Component GetComponent(string typeName) { Type t = Engine.FindType(typeName); return t == null ? null : GetComponent(t); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return transform.GetComponentsInChildren(t); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public bool CompareTag(string t) { return tag == t; }
		public void SendMessage(string method) { Engine.Send(this, method, null, false); }
		public void SendMessage(string method, object value) { Engine.Send(this, method, value, true); }
		/// <summary>
		/// The options argument is ignored in this stub; in Unity, RequireReceiver logs an error
		/// when no component on the object has the named method.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions o) { Engine.Send(this, method, value, true); }
		/// <summary>
		/// The options argument is dropped here too, so RequireReceiver never reports a missing
		/// receiver, unlike Unity.
		/// </summary>
		public void SendMessage(string method, SendMessageOptions o) { Engine.Send(this, method, null, false); }
		public void BroadcastMessage(string method) { foreach (Transform t in transform.AllInTree()) t.gameObject.SendMessage(method); }
		public void BroadcastMessage(string method, object value) { foreach (Transform t in transform.AllInTree()) t.gameObject.SendMessage(method, value); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject r in Engine.SceneObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform t = r.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return r;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		/// <summary>
		/// A tag that no active object carries gives null in this stub, even when the tag is not
		/// defined; Unity throws for a tag missing from the tag manager.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		/// <summary>
		/// An undefined tag gives an empty array here, whereas Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;
		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
		public bool CompareTag(string t) { return gameObjectValue.tag == t; }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObjectValue.GetComponent(t); }
		public Component GetComponent(string t) { return gameObjectValue.GetComponent(t); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return transform.GetComponentsInChildren(t); }
		public T GetComponentInParent<T>() { for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }
		public void SendMessage(string m) { gameObjectValue.SendMessage(m); }
		public void SendMessage(string m, object v) { gameObjectValue.SendMessage(m, v); }
		/// <summary>
		/// The options argument is not passed on, so this stub always sends as if
		/// DontRequireReceiver were given; Unity honours RequireReceiver.
		/// </summary>
		public void SendMessage(string m, object v, SendMessageOptions o) { gameObjectValue.SendMessage(m, v); }
		public void BroadcastMessage(string m) { gameObjectValue.BroadcastMessage(m); }
		public void BroadcastMessage(string m, object v) { gameObjectValue.BroadcastMessage(m, v); }

		public Rigidbody rigidbody { get { return gameObjectValue.rigidbody; } }
		public Collider collider { get { return gameObjectValue.collider; } }
		public Renderer renderer { get { return gameObjectValue.renderer; } }
		public AudioSource audio { get { return gameObjectValue.audio; } }
		public Camera camera { get { return gameObjectValue.camera; } }
		public GUITexture guiTexture { get { return gameObjectValue.guiTexture; } }
		public GUIText guiText { get { return gameObjectValue.guiText; } }
		public ParticleSystem particleSystem { get { return gameObjectValue.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return gameObjectValue.particleEmitter; } }
		public HingeJoint hingeJoint { get { return gameObjectValue.hingeJoint; } }
		public Light light { get { return gameObjectValue.light; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				Engine.EnabledChanged(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, startQueued;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			IEnumerator e = (IEnumerator)m.Invoke(this, value != null ? new object[] { value } : null);
			Coroutine c = StartCoroutine(e);
			if (c != null) c.method = method;
			return c;
		}
		public void StopCoroutine(string method) { foreach (Coroutine c in coroutines) if (c.method == method) c.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines) if (c.routine == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public void Invoke(string method, float time) { invokes.Add(new Engine.Invocation { method = method, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string method, float time, float repeat)
		{
			invokes.Add(new Engine.Invocation { method = method, at = Time.time + time, repeat = repeat });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string method) { invokes.RemoveAll(i => i.method == method); }
		public bool IsInvoking(string method) { return invokes.Any(i => i.method == method); }
		public bool IsInvoking() { return invokes.Count > 0; }
	}
}
