// Stand-in for the Unity engine's physics: rigid bodies integrated each fixed step, axis-aligned box
// colliders that stop moving bodies, trigger and collision messages, and ray/sphere queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation;
		public RigidbodyConstraints constraints;
		internal Vector3 force;
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else if (mode == ForceMode.Impulse) velocity += f / mass;
			else velocity += f;
		}
		/// <summary>
		/// The position is ignored here, so no torque results; in Unity a force applied off the
		/// centre of mass also spins the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForce(f); }
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode) { AddForce(f, mode); }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void Sleep() { velocity = Vector3.zero; }
	}

	public class Collider : Component
	{
		internal bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		internal virtual Bounds Box() { return new Bounds(transform.position, Abs(transform.lossyScale)); }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		public Bounds bounds { get { return Box(); } }
		public Vector3 ClosestPointOnBounds(Vector3 p) { return Box().ClosestPoint(p); }
		internal bool Live { get { return enabledValue && !destroyed && gameObject.activeInHierarchy && gameObject.inScene; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override Bounds Box()
		{
			// These bounds stay axis-aligned and ignore the transform's rotation, whereas a Unity
			// box collider turns with its object.
			return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
		}
	}


	public class Collision
	{
		internal Collider other;
		public Collider collider { get { return other; } }
		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
		public Rigidbody rigidbody { get { return other.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> ignored = new HashSet<long>();
		static HashSet<Tuple<Collider, Collider>> triggerPairs = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> contactPairs = new HashSet<Tuple<Collider, Collider>>();
		const float Skin = 0.001f;

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear(); triggerPairs.Clear(); contactPairs.Clear();
		}

		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			long k = Math.Min(a, b) * 64L + Math.Max(a, b);
			if (ignore) ignored.Add(k); else ignored.Remove(k);
		}
		static bool Ignored(Collider a, Collider b)
		{
			int x = a.gameObject.layer, y = b.gameObject.layer;
			return ignored.Contains(Math.Min(x, y) * 64L + Math.Max(x, y));
		}

		static List<Collider> Colliders()
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.Live).ToList();
		}

		static bool Overlap(Bounds a, Bounds b, float skin)
		{
			Vector3 d = a.center - b.center, e = a.extents + b.extents;
			return Math.Abs(d.x) < e.x + skin && Math.Abs(d.y) < e.y + skin && Math.Abs(d.z) < e.z + skin;
		}

		internal static void Step(float dt)
		{
			List<Collider> all = Colliders();
			Dictionary<Collider, Rigidbody> owner = all.ToDictionary(c => c, c => c.attachedRigidbody);
			List<Rigidbody> bodies = Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
			foreach (Rigidbody rb in bodies)
			{
				if (rb.isKinematic) { rb.force = Vector3.zero; continue; }
				Vector3 acc = rb.force + (rb.useGravity ? gravity : Vector3.zero);
				rb.force = Vector3.zero;
				// Only linear motion is integrated in this stub: angularVelocity, angularDrag and
				// the rotation constraints never turn the body, while Unity's engine also rotates
				// it.
				Vector3 v = (rb.velocity + acc * dt) * Math.Max(0, 1 - rb.drag * dt);
				if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				rb.velocity = v;
				rb.transform.position += v * dt;
				Resolve(rb, all, owner);
			}
			SendPairs(all, owner);
		}

		static void Resolve(Rigidbody rb, List<Collider> all, Dictionary<Collider, Rigidbody> owner)
		{
			foreach (Collider mine in all.Where(c => owner[c] == rb && !c.isTrigger).ToList())
			{
				foreach (Collider other in all)
				{
					if (other.isTrigger || owner[other] == rb || Ignored(mine, other)) continue;
					Bounds a = mine.Box(), b = other.Box();
					if (!Overlap(a, b, 0)) continue;
					Vector3 d = a.center - b.center, e = a.extents + b.extents;
					Vector3 depth = new Vector3(e.x - Math.Abs(d.x), e.y - Math.Abs(d.y), e.z - Math.Abs(d.z));
					int axis = depth.x < depth.y ? (depth.x < depth.z ? 0 : 2) : (depth.y < depth.z ? 1 : 2);
					float sign = d[axis] >= 0 ? 1 : -1;
					Vector3 push = Vector3.zero;
					push[axis] = sign * depth[axis];
					// Only this body is moved out, whatever the masses, and it neither bounces nor
					// slides with friction, unlike Unity's solver, which weighs both bodies and
					// applies physic materials.
					rb.transform.position += push;
					Vector3 v = rb.velocity;
					if (v[axis] * sign < 0) { v[axis] = 0; rb.velocity = v; }
				}
			}
		}

		static void SendPairs(List<Collider> all, Dictionary<Collider, Rigidbody> owner)
		{
			HashSet<Tuple<Collider, Collider>> triggers = new HashSet<Tuple<Collider, Collider>>();
			HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider a in all)
			{
				if (owner[a] == null) continue;
				foreach (Collider b in all)
				{
					if (a == b || owner[a] == owner[b]) continue;
					if (owner[b] != null && b.GetHashCode() < a.GetHashCode()) continue;
					if (!Overlap(a.Box(), b.Box(), a.isTrigger || b.isTrigger ? 0 : Skin)) continue;
					if (a.isTrigger || b.isTrigger) triggers.Add(Tuple.Create(a, b));
					else if (!Ignored(a, b)) contacts.Add(Tuple.Create(a, b));
				}
			}
			foreach (Tuple<Collider, Collider> p in triggers)
			{
				string m = triggerPairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				Trigger(p, m);
			}
			foreach (Tuple<Collider, Collider> p in triggerPairs.Where(p => !triggers.Contains(p)).ToList()) Trigger(p, "OnTriggerExit");
			// Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay while contact
			// lasts and OnCollisionExit when it ends.
			foreach (Tuple<Collider, Collider> p in contacts.Where(p => !contactPairs.Contains(p)).ToList())
			{
				Tell(p.Item1, p.Item2, "OnCollisionEnter", new Collision { other = p.Item2 });
				Tell(p.Item2, p.Item1, "OnCollisionEnter", new Collision { other = p.Item1 });
			}
			triggerPairs = triggers;
			contactPairs = contacts;
		}

		static void Trigger(Tuple<Collider, Collider> p, string m)
		{
			Tell(p.Item1, p.Item2, m, p.Item2);
			Tell(p.Item2, p.Item1, m, p.Item1);
		}

		// A message goes to the collider's object and to its rigid body's object when that is another.
		static void Tell(Collider c, Collider other, string m, object arg)
		{
			if (!c || !other) return;
			c.gameObject.SendMessage(m, arg);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject && c && other) rb.gameObject.SendMessage(m, arg);
		}

		// ---- queries ----
		static bool Slab(Ray r, Bounds b, out float dist, out Vector3 normal)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			normal = Vector3.zero; dist = 0;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < lo[i] || o > hi[i]) return false; continue; }
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				float s = -1;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; s = 1; }
				if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = s; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}

		/// <summary>
		/// These overloads use a mask of -1, every layer; Unity's default,
		/// Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1, true); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float max) { return Raycast(ray, out hit, max, -1, true); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float max, int mask) { return Raycast(ray, out hit, max, mask, true); }
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) { return Raycast(new Ray(o, d), out hit, float.PositiveInfinity, -1, true); }
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max) { return Raycast(new Ray(o, d), out hit, max, -1, true); }
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max, int mask) { return Raycast(new Ray(o, d), out hit, max, mask, true); }
		public static bool Raycast(Vector3 o, Vector3 d, float max) { RaycastHit h; return Raycast(new Ray(o, d), out h, max, -1, true); }
		public static bool Raycast(Vector3 o, Vector3 d) { RaycastHit h; return Raycast(new Ray(o, d), out h, float.PositiveInfinity, -1, true); }
		internal static bool Raycast(Ray ray, out RaycastHit hit, float max, int mask, bool triggers)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((mask & (1 << c.gameObject.layer)) == 0) continue;
				float dist; Vector3 n;
				Bounds b = c.Box();
				if (b.Contains(ray.origin) || !Slab(ray, b, out dist, out n) || dist > max) continue;
				if (found && dist >= hit.distance) continue;
				found = true;
				hit = new RaycastHit { collider = c, distance = dist, point = ray.GetPoint(dist), normal = n };
			}
			return found;
		}
		public static Collider[] OverlapSphere(Vector3 p, float r)
		{
			return Colliders().Where(c => (c.Box().ClosestPoint(p) - p).sqrMagnitude <= r * r).ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 p, float r, int mask)
		{
			return OverlapSphere(p, r).Where(c => (mask & (1 << c.gameObject.layer)) != 0).ToArray();
		}
	}
}
