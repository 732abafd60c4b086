// Plain stand-in for Unity's colliders, written for this project (not Unity's code).
// A collider's world bounds are an axis-aligned box from its shape, the transform's position and its scale; rotation is ignored.
// A disabled collider's bounds are empty, at the origin.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		public Bounds bounds {
			get {
				if (!enabled)
					return new Bounds(Vector3.zero, Vector3.zero);	// as in Unity: a disabled collider's bounds are empty
				Vector3 min, max;
				WorldBoxM(out min, out max);
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		// The rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		protected virtual Vector3 LocalCenterM () { return Vector3.zero; }

		// Half extents in world units, for the given world scale (absolute values).
		protected virtual Vector3 HalfM (Vector3 s) { return s * 0.5f; }

		internal void WorldBoxM (out Vector3 min, out Vector3 max)
		{
			float sx = 1f, sy = 1f, sz = 1f;
			for (Transform t = transform; t != null; t = t.parent) {
				Vector3 l = t.localScale;
				sx *= l.x; sy *= l.y; sz *= l.z;
			}
			Vector3 c = LocalCenterM();
			Vector3 mid = transform.position + new Vector3(c.x * sx, c.y * sy, c.z * sz);
			Vector3 half = HalfM(new Vector3(Math.Abs(sx), Math.Abs(sy), Math.Abs(sz)));
			min = mid - half;
			max = mid + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		protected override Vector3 LocalCenterM () { return center; }
		protected override Vector3 HalfM (Vector3 s)
		{
			return new Vector3(Math.Abs(size.x) * s.x, Math.Abs(size.y) * s.y, Math.Abs(size.z) * s.z) * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		protected override Vector3 LocalCenterM () { return center; }
		protected override Vector3 HalfM (Vector3 s)
		{
			float r = Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z));
			return new Vector3(r, r, r);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		protected override Vector3 LocalCenterM () { return center; }
		protected override Vector3 HalfM (Vector3 s)
		{
			float along = direction == 0 ? s.x : direction == 2 ? s.z : s.y;
			float across = direction == 0 ? Math.Max(s.y, s.z) : direction == 2 ? Math.Max(s.x, s.y) : Math.Max(s.x, s.z);
			float r = Math.Abs(radius) * across;
			float h = Math.Max(Math.Abs(height) * 0.5f * along, r);
			return new Vector3(direction == 0 ? h : r, direction == 1 ? h : r, direction == 2 ? h : r);
		}
	}
}
