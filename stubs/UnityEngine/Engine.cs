// Stand-in for the Unity engine's player loop: object registry, messages, coroutines, Invoke,
// instantiation, destruction and scene loading. Driven frame by frame through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object waiting;
		internal float until;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
	}

	internal static class Engine
	{
		internal class Invocation { public string method; public float at; public float repeat; }

		static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static List<Component> pendingAwake = new List<Component>();
		static int buildDepth;
		internal static bool prefabMode;
		internal static string pendingLevel;
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<string> levels = new List<string>();
		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static readonly MethodInfo MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static void Reset()
		{
			objects = new List<GameObject>();
			toDestroy.Clear();
			pendingAwake.Clear();
			buildDepth = 0;
			prefabMode = false;
			pendingLevel = null;
			scenes.Clear();
			levels.Clear();
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.inScene && !g.destroyed).ToList(); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}

		internal static MethodInfo FindMethod(Type t, string name, bool withArg)
		{
			string key = t.FullName + ":" + name + ":" + withArg;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type c = t; c != null && m == null && c != typeof(MonoBehaviour); c = c.BaseType)
			{
				MethodInfo[] ms = c.GetMethods(f).Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
				m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
			}
			methodCache[key] = m;
			return m;
		}

		internal static object Call(Component c, MethodInfo m, object arg, bool hasArg)
		{
			try
			{
				object[] args = null;
				if (m.GetParameters().Length == 1)
				{
					Type pt = m.GetParameters()[0].ParameterType;
					if (!hasArg || arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
					else if (!pt.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt)) arg = Convert.ChangeType(arg, pt);
					args = new object[] { arg };
				}
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		static bool Runs(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			return b != null && !b.destroyed && b.awoken && b.enabledValue && b.gameObject.activeInHierarchy;
		}

		internal static void Message(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false);
			if (m != null) Call(c, m, null, false);
		}

		internal static void Send(GameObject g, string method, object value, bool hasArg)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), method, hasArg);
				if (m != null) Call(c, m, value, hasArg);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void Broadcast(string name) { Broadcast(name, null, false); }
		internal static void Broadcast(string name, object arg, bool hasArg)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!Runs(b) || (!b.started && name != "OnLevelWasLoaded")) continue;
				MethodInfo m = FindMethod(b.GetType(), name, hasArg);
				if (m != null) Call(b, m, arg, hasArg);
			}
		}

		// ---- life cycle ----
		internal static void BeginBuild() { buildDepth++; }
		internal static void EndBuild()
		{
			if (--buildDepth > 0) return;
			List<Component> list = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Awake(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!c.gameObject.inScene) return;
			if (buildDepth > 0) { pendingAwake.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Awake(c);
		}

		static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Message(b, "Awake");
			if (b.enabledValue && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			if (!g.inScene) return;
			foreach (Transform t in g.transform.AllInTree())
			{
				if (t != g.transform && !t.gameObject.activeSelf) continue;
				foreach (Component c in t.gameObject.components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (nowActive)
					{
						if (buildDepth > 0 && !b.awoken) { if (!pendingAwake.Contains(b)) pendingAwake.Add(b); }
						else if (!b.awoken) Awake(b);
						else if (b.enabledValue) Message(b, "OnEnable");
					}
					else if (b.awoken)
					{
						if (b.enabledValue) Message(b, "OnDisable");
						foreach (Coroutine co in b.coroutines) co.done = true;
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool value)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awoken || !m.gameObject.activeInHierarchy || m.destroyed) return;
			Message(m, value ? "OnEnable" : "OnDisable");
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object o, float t)
		{
			toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<Transform> tree = g.transform.AllInTree().ToList();
				bool active = g.activeInHierarchy;
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.components.ToList()) Dispose(c, active && t.gameObject.activeInHierarchy);
				foreach (Transform t in tree) t.gameObject.destroyed = true;
				if (g.transform.parentValue != null) g.transform.parentValue.children.Remove(g.transform);
				objects.RemoveAll(x => x.destroyed);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				// Destroying a Transform destroys its whole GameObject in this stub, unlike Unity,
				// which refuses to destroy a Transform and logs an error instead.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				Dispose(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void Dispose(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken && !b.destroyed)
			{
				if (active && b.enabledValue) Message(b, "OnDisable");
				Message(b, "OnDestroy");
				foreach (Coroutine co in b.coroutines) co.done = true;
				b.invokes.Clear();
			}
			c.destroyed = true;
		}

		// ---- instantiation ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).gameObject;
				Dictionary<object, object> map = new Dictionary<object, object>();
				BeginBuild();
				GameObject copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> kv in map.ToList())
					if (kv.Value is Component && !(kv.Value is Transform)) Remap((Component)kv.Value, map);
				if (pos.HasValue) copy.transform.position = pos.Value;
				if (rot.HasValue) copy.transform.rotation = rot.Value;
				EndBuild();
				return original is GameObject ? (Object)copy : (Object)map[original];
			}
			if (original is Material) return new Material((Material)original);
			Object o = (Object)MemberwiseClone.Invoke(original, null);
			o.name = original.name + "(Clone)";
			return o;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			g.tag = src.tag; g.layer = src.layer; g.activeSelfValue = src.activeSelfValue;
			Transform st = src.transform, gt = g.transform;
			map[st] = gt;
			if (parent != null) { gt.parentValue = parent; parent.children.Add(gt); }
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// Every field is copied shallowly, including private and non-serialized ones.
				// Unity's Instantiate copies only serialized fields, so values Unity would reset
				// to their defaults carry over here. Lists of plain values also stay shared with
				// the original, because Remap replaces only lists whose element type is an Object.
				Component n = (Component)MemberwiseClone.Invoke(c, null);
				n.gameObjectValue = g;
				MonoBehaviour b = n as MonoBehaviour;
				if (b != null)
				{
					b.awoken = false; b.started = false; b.startQueued = false;
					b.coroutines = new List<Coroutine>(); b.invokes = new List<Invocation>();
				}
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, gt, map);
			foreach (Component c in g.components) if (!(c is Transform)) ComponentAdded(c);
			return g;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType.Namespace == "UnityEngine" && f.FieldType != typeof(Material) && f.FieldType != typeof(Material[])) continue;
					object v = f.GetValue(c);
					if (v == null) continue;
					object nv;
					// Each Material held in a user field is replaced by a new copy on every clone,
					// whereas Unity's Instantiate leaves such references pointing at the same
					// shared material.
					if (v is Material) f.SetValue(c, new Material((Material)v));
					else if (map.TryGetValue(v, out nv)) f.SetValue(c, nv);
					else if (v is Array && !(v is string))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							object e = a.GetValue(i);
							if (e is Material) a.SetValue(new Material((Material)e), i);
							else if (e != null && map.TryGetValue(e, out nv)) a.SetValue(nv, i);
						}
						f.SetValue(c, a);
					}
					else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out nv) ? nv : e);
						f.SetValue(c, l);
					}
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waiting;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= c.until;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed) { c.done = true; return; }
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waiting = y;
				if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (Coroutine c in b.coroutines.ToList())
					if (!c.done && Ready(c)) { c.waiting = null; Advance(c); }
				b.coroutines.RemoveAll(c => c.done);
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (Invocation i in b.invokes.ToList())
				{
					if (i.at > Time.time || !b.invokes.Contains(i)) continue;
					if (i.repeat > 0) i.at += i.repeat; else b.invokes.Remove(i);
					MethodInfo m = FindMethod(b.GetType(), i.method, false);
					if (m != null) Call(b, m, null, false);
					if (b.destroyed) break;
				}
			}
		}

		// ---- the frame ----
		static float fixedAccum;
		internal static void ResetClock() { fixedAccum = 0; }

		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			Host.RunLater();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!Runs(b) || b.started) continue;
				b.started = true;
				Message(b, "Start");
				// OnBecameVisible is sent once, when a behaviour on a GameObject with a Renderer
				// first gets Start, and no camera or view test is made. Unity sends it whenever a
				// renderer comes into view of any camera, and again each time it returns after
				// leaving view.
				if (!b.gameObject.visibleSent && b.gameObject.GetComponent<Renderer>() != null)
				{
					b.gameObject.visibleSent = true;
					b.gameObject.SendMessage("OnBecameVisible");
				}
			}
			fixedAccum += Time.deltaTime;
			while (fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			Input.SendMouseMessages();
			Broadcast("Update");
			RunCoroutines();
			RunInvokes();
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			// OnGUI is called once per frame here, whereas Unity calls it once for each GUI event,
			// which means at least a layout pass and a repaint pass every frame.
			Broadcast("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> kv in toDestroy.ToList())
			{
				if (kv.Value > Time.time) continue;
				toDestroy.Remove(kv);
				DestroyNow(kv.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		internal static void LoadNow(string level)
		{
			foreach (GameObject g in SceneObjects())
				if (g.transform.parentValue == null && !g.keep) DestroyNow(g);
			toDestroy.Clear();
			Application.loadedLevelName = level;
			Application.loadedLevel = levels.IndexOf(level);
			Action build;
			BeginBuild();
			try { if (scenes.TryGetValue(level, out build)) build(); }
			finally { EndBuild(); }
			Broadcast("OnLevelWasLoaded", Application.loadedLevel, true);
		}
	}
}
