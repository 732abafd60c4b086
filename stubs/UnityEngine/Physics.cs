// Plain stand-in for Unity's Physics, written for this project (not Unity's code).
// Simulate moves the rigidbodies, then sends trigger and collision messages for colliders whose world bounds overlap.
// The only collision response: a moving body is pushed out of static solid colliders (PushOutM). Queries test the same world bounds.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;

		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 normal;
		public Vector3 point;

		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform {
			get {
				Rigidbody body = rigidbody;
				if (body != null)
					return body.transform;
				return collider != null ? collider.transform : null;
			}
		}
	}

	public class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// A pair of colliders, the same whichever comes first.
		struct Pair : IEquatable<Pair>
		{
			public Collider a, b;
			public Pair (Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals (Pair o)
			{
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}
			public override bool Equals (object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode () { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		// Pairs touching after the last step, and whether each is a trigger pair.
		static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

		// Stand-in only: forgets the touching pairs and restores the default gravity.
		public static void Reset ()
		{
			touching.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		// Stand-in only: one fixed step, called by the frame loop after FixedUpdate.
		public static void Simulate (float dt)
		{
			foreach (Rigidbody body in new List<Rigidbody>(EngineLoop.Active<Rigidbody>()))
				body.StepM(dt);

			List<Collider> cols = Live(AllLayers);
			foreach (Collider c in cols)
				if (!c.isTrigger && c.attachedRigidbody != null && !c.attachedRigidbody.isKinematic)
					foreach (Collider solid in cols)
						if (!solid.isTrigger && (solid.attachedRigidbody == null || solid.attachedRigidbody.isKinematic))
							PushOutM(c, solid);
			int n = cols.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++) {
				cols[i].WorldBoxM(out min[i], out max[i]);
				bodies[i] = cols[i].attachedRigidbody;
			}
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			for (int i = 0; i < n; i++) {
				for (int j = i + 1; j < n; j++) {
					if (cols[i].gameObject == cols[j].gameObject || (bodies[i] != null && bodies[i] == bodies[j]))
						continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z)
						continue;
					Pair p = new Pair(cols[i], cols[j]);
					bool trigger;
					if (!touching.TryGetValue(p, out trigger))
						trigger = cols[i].isTrigger || cols[j].isTrigger;
					now[p] = trigger;
				}
			}
			Dictionary<Pair, bool> before = touching;
			touching = now;
			// as in Unity, a collider disabled, deactivated or destroyed while touching sends no Exit
			foreach (KeyValuePair<Pair, bool> kv in before)
				if (!now.ContainsKey(kv.Key) && cols.Contains(kv.Key.a) && cols.Contains(kv.Key.b))
					SendM(kv.Key, kv.Value, "Exit");
			foreach (KeyValuePair<Pair, bool> kv in now)
				SendM(kv.Key, kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter");
		}

		// The only response: a moving body's solid collider is pushed out of a static solid one along the shallower of x and y,
		// its velocity into it stopped, and left touching it (so that a body rests on a floor and stops at a wall).
		static void PushOutM (Collider c, Collider solid)
		{
			Vector3 min, max, sMin, sMax;
			c.WorldBoxM(out min, out max);
			solid.WorldBoxM(out sMin, out sMax);
			if (min.x >= sMax.x || sMin.x >= max.x || min.y >= sMax.y || sMin.y >= max.y || min.z > sMax.z || sMin.z > max.z)
				return;
			Rigidbody body = c.attachedRigidbody;
			float up = sMax.y - min.y, down = max.y - sMin.y, right = sMax.x - min.x, left = max.x - sMin.x;
			float dy = up < down ? up : -down, dx = right < left ? right : -left;
			const float Skin = 1e-4f;
			Vector3 v = body.velocity;
			if (Math.Abs(dy) <= Math.Abs(dx)) {
				body.transform.position = body.transform.position + new Vector3(0f, dy - Math.Sign(dy) * Skin, 0f);
				if (v.y * dy < 0f)
					body.velocity = new Vector3(v.x, 0f, v.z);
			} else {
				body.transform.position = body.transform.position + new Vector3(dx - Math.Sign(dx) * Skin, 0f, 0f);
				if (v.x * dx < 0f)
					body.velocity = new Vector3(0f, v.y, v.z);
			}
		}

		static void SendM (Pair p, bool trigger, string phase)
		{
			string msg = (trigger ? "OnTrigger" : "OnCollision") + phase;
			object toA = p.b, toB = p.a;
			if (!trigger) {
				toA = CollisionM(p.a, p.b);
				toB = CollisionM(p.b, p.a);
			}
			ToSideM(p.a, msg, toA);
			ToSideM(p.b, msg, toB);
		}

		// The message goes to the collider's object and to the object of its rigidbody, if that is another.
		static void ToSideM (Collider self, string msg, object arg)
		{
			if (self == null || self.gameObject == null || !self.gameObject.activeInHierarchy)
				return;
			GameObject go = self.gameObject;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				EngineLoop.CallMessage(mb, msg, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
				foreach (MonoBehaviour mb in body.gameObject.GetComponents<MonoBehaviour>())
					EngineLoop.CallMessage(mb, msg, arg);
		}

		// The collision as self sees it: one contact on self's face toward the other (x or y, the shallower overlap), normal from the other to self.
		static Collision CollisionM (Collider self, Collider other)
		{
			Vector3 sMin, sMax, oMin, oMax;
			self.WorldBoxM(out sMin, out sMax);
			other.WorldBoxM(out oMin, out oMax);
			Bounds sb = new Bounds((sMin + sMax) * 0.5f, sMax - sMin);
			Vector3 mid = new Vector3(Math.Max(sMin.x, oMin.x) + Math.Min(sMax.x, oMax.x), Math.Max(sMin.y, oMin.y) + Math.Min(sMax.y, oMax.y), Math.Max(sMin.z, oMin.z) + Math.Min(sMax.z, oMax.z)) * 0.5f;
			float depthX = Math.Min(sMax.x, oMax.x) - Math.Max(sMin.x, oMin.x);
			float depthY = Math.Min(sMax.y, oMax.y) - Math.Max(sMin.y, oMin.y);
			Vector3 point, normal;
			if (depthY <= depthX) {
				bool above = oMin.y + oMax.y > sMin.y + sMax.y;
				point = new Vector3(mid.x, above ? sb.max.y : sb.min.y, mid.z);
				normal = new Vector3(0f, above ? -1f : 1f, 0f);
			} else {
				bool right = oMin.x + oMax.x > sMin.x + sMax.x;
				point = new Vector3(right ? sb.max.x : sb.min.x, mid.y, mid.z);
				normal = new Vector3(right ? -1f : 1f, 0f, 0f);
			}
			Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
			Collision c = new Collision();
			c.collider = other;
			c.rigidbody = theirs;
			c.relativeVelocity = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero);
			ContactPoint cp = new ContactPoint();
			cp.point = point;
			cp.normal = normal;
			cp.thisCollider = self;
			cp.otherCollider = other;
			c.contacts = new ContactPoint[] { cp };
			return c;
		}

		static List<Collider> Live (int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in EngineLoop.Active<Collider>())
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
					list.Add(c);
			return list;
		}

		static float Axis (Vector3 v, int k) { return k == 0 ? v.x : k == 1 ? v.y : v.z; }

		// Slab test; a ray that starts inside the box does not hit it, as in Unity.
		static bool SlabM (Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float enter, out int axis)
		{
			enter = float.NegativeInfinity;
			axis = -1;
			float exit = float.PositiveInfinity;
			for (int k = 0; k < 3; k++) {
				float ok = Axis(o, k), dk = Axis(d, k), lo = Axis(min, k), hi = Axis(max, k);
				if (Math.Abs(dk) < 1e-9f) {
					if (ok < lo || ok > hi)
						return false;
					continue;
				}
				float t1 = (lo - ok) / dk, t2 = (hi - ok) / dk;
				if (t1 > t2) {
					float t = t1; t1 = t2; t2 = t;
				}
				if (t1 > enter) {
					enter = t1;
					axis = k;
				}
				exit = Math.Min(exit, t2);
				if (enter > exit)
					return false;
			}
			return axis >= 0 && enter >= 0f;
		}

		// Every hit along the ray within distance, nearest first.
		static List<RaycastHit> CastM (Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			float len = direction.magnitude;
			if (len <= 0f)
				return hits;
			Vector3 d = direction / len;
			foreach (Collider c in Live(layerMask)) {
				Vector3 min, max;
				c.WorldBoxM(out min, out max);
				float t;
				int k;
				if (!SlabM(origin, d, min, max, out t, out k) || t > distance)
					continue;
				RaycastHit h = new RaycastHit();
				h.collider = c;
				h.distance = t;
				h.point = origin + d * t;
				float s = Axis(d, k) > 0f ? -1f : 1f;
				h.normal = new Vector3(k == 0 ? s : 0f, k == 1 ? s : 0f, k == 2 ? s : 0f);
				hits.Add(h);
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = CastM(origin, direction, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return CastM(origin, direction, distance, layerMask).ToArray();
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
		}

		public static bool Linecast (Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Live(layerMask)) {
				Vector3 min, max;
				c.WorldBoxM(out min, out max);
				float sq = 0f;
				for (int k = 0; k < 3; k++) {
					float p = Axis(position, k), gap = Math.Max(Axis(min, k) - p, p - Axis(max, k));
					if (gap > 0f)
						sq += gap * gap;
				}
				if (sq <= radius * radius)
					found.Add(c);
			}
			return found.ToArray();
		}
	}
}
