// Stand-in for Unity's 2D physics: bodies and colliders that hold what the code sets (no simulation),
// named layers, and Physics2D.Linecast against box and circle colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1, mass = 1;
		public bool isKinematic, freezeRotation;
		/// <summary>
		/// AddForce changes velocity at once by force times fixedDeltaTime over mass, and nothing
		/// moves the body afterwards. Unity's default force mode is applied by the physics
		/// simulation during the next step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		/// <summary>
		/// Only box and circle colliders override Hit, so any other Collider2D is never struck by
		/// Linecast here.
		/// </summary>
		internal virtual float? Hit(Vector2 a, Vector2 b) { return null; }
		internal Vector2 Center
		{
			get { Vector3 s = transform.lossyScale, p = transform.position; return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y); }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		/// Entry fraction along a→b of the segment into the box (0 when a is inside).
		internal override float? Hit(Vector2 a, Vector2 b)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = Center, h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
			float t0 = 0, t1 = 1;
			float[] from = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { c.x - h.x, c.y - h.y }, hi = { c.x + h.x, c.y + h.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f) { if (from[i] < lo[i] || from[i] > hi[i]) return null; continue; }
				float u = (lo[i] - from[i]) / d[i], v = (hi[i] - from[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(u, v)); t1 = Math.Min(t1, Math.Max(u, v));
				if (t0 > t1) return null;
			}
			return t0;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float? Hit(Vector2 a, Vector2 b)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			Vector2 d = b - a, f = a - Center;
			if (f.magnitude <= r) return 0;
			float qa = d.x * d.x + d.y * d.y, qb = 2 * (f.x * d.x + f.y * d.y), qc = f.x * f.x + f.y * f.y - r * r;
			float disc = qb * qb - 4 * qa * qc;
			if (qa < 1e-9f || disc < 0) return null;
			float t = (-qb - (float)Math.Sqrt(disc)) / (2 * qa);
			return t >= 0 && t <= 1 ? t : (float?)null;
		}
	}

	public class PlatformEffector2D : Behaviour { }
	public class ConstantForce2D : Behaviour { public Vector2 relativeForce; }
	public class DistanceJoint2D : Behaviour { public Rigidbody2D connectedBody; }

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			if (i < 0) { names.Add(name); i = names.Count - 1; }
			return i;
		}
		public static int GetMask(params string[] layers) { return layers.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
	}

	public static class Physics2D
	{
		/// The nearest enabled collider of an active object on a layer in the mask that the segment crosses.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & 1 << go.layer) == 0) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
				{
					if (!c.enabled) continue;
					float? t = c.Hit(start, end);
					if (t.HasValue && t.Value < bestT)
					{
						bestT = t.Value;
						best = new RaycastHit2D { collider = c };
					}
				}
			}
			return best;
		}
	}
}
