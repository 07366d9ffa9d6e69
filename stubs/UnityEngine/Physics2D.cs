// Stand-in for Unity's 2D physics (the engine is not available here): colliders answer overlap/ray queries from their
// positions and sizes; dynamic rigidbodies move by velocity (gravity, forces, drag), are pushed out of solid colliders
// and get OnCollisionEnter2D when a contact starts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Unity's built-in layers plus the ones the game names.
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "MovingClaw", "GrabbingClaw" };
		[SerializeField] int m_Mask;
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Names, layerName);
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public enum ForceMode2D { Force = 0, Impulse = 1 }
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 m_Offset;
		public bool isTrigger { get; set; }
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		internal Vector2 Center { get { Vector3 p = transform.TransformPoint(new Vector3(m_Offset.x, m_Offset.y, 0)); return new Vector2(p.x, p.y); } }
		internal virtual Vector2 HalfExtents => Vector2.zero;
		internal virtual bool IsCircle => false;
	}
	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;
		public Vector2 size { get => m_Size; set => m_Size = value; }
		internal override Vector2 HalfExtents { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(m_Size.x * s.x), Math.Abs(m_Size.y * s.y)) / 2f; } }
	}
	public class CircleCollider2D : Collider2D
	{
		[SerializeField] float m_Radius = 0.5f;
		public float radius { get => m_Radius; set => m_Radius = value; }
		internal override bool IsCircle => true;
		internal override Vector2 HalfExtents { get { Vector3 s = transform.lossyScale; float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); } }
	}

	public class Rigidbody2D : Component
	{
		[SerializeField] internal Vector2 m_Velocity;
		[SerializeField] RigidbodyType2D m_BodyType;
		internal Vector2 m_Force;
		public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
		public bool isKinematic { get => m_BodyType == RigidbodyType2D.Kinematic; set => m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		public RigidbodyType2D bodyType { get => m_BodyType; set => m_BodyType = value; }
		/// <summary>
		/// Only stored: bodies never rotate in this stub, so the flag has no effect.
		/// </summary>
		public bool freezeRotation { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public Vector2 position
		{
			get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
			set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
		}
		public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) m_Velocity += force / Math.Max(mass, 1e-4f);
			else m_Force += force;
		}
	}

	/// <summary>
	/// Holds only the collider, the point and the distance, whereas Unity's hit also gives a normal
	/// and a fraction.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
	}

	/// <summary>
	/// Carries only the other collider, whereas Unity's Collision2D also gives contact points,
	/// relative velocity and more.
	/// </summary>
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
		public static bool queriesHitTriggers { get; set; } = true;
		static readonly HashSet<int> s_IgnoredLayerPairs = new HashSet<int>();
		static HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) s_IgnoredLayerPairs.Add(key); else s_IgnoredLayerPairs.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_IgnoredLayerPairs.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));

		static IEnumerable<Collider2D> LiveColliders(int layerMask) =>
			Engine.FindLive(typeof(Collider2D), false).Cast<Collider2D>()
				.Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger));

		// Signed distance from p to the collider's shape (≤ 0 inside). Boxes ignore rotation.
		internal static float DistanceTo(Collider2D c, Vector2 p)
		{
			Vector2 d = p - c.Center, h = c.HalfExtents;
			if (c.IsCircle) return d.magnitude - h.x;
			float dx = Math.Abs(d.x) - h.x, dy = Math.Abs(d.y) - h.y;
			return dx <= 0 && dy <= 0 ? Math.Max(dx, dy) : new Vector2(Math.Max(dx, 0), Math.Max(dy, 0)).magnitude;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, DefaultRaycastLayers);
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
			LiveColliders(layerMask).Where(c => DistanceTo(c, point) <= radius).OrderBy(c => (c.Center - point).sqrMagnitude).ToArray();

		// A zero direction tests the point only. Hits are ordered by distance, then by z (nearest the camera first).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.normalized;
			RaycastHit2D best = default; float bestD = float.MaxValue, bestZ = float.MaxValue;
			foreach (Collider2D c in LiveColliders(layerMask))
			{
				float d = dir == Vector2.zero ? (DistanceTo(c, origin) <= 0 ? 0 : -1) : RayDistance(c, origin, dir);
				if (d < 0 || d > distance) continue;
				float z = c.transform.position.z;
				if (d < bestD || (d == bestD && z < bestZ)) { bestD = d; bestZ = z; best = new RaycastHit2D { collider = c, distance = d, point = origin + dir * d }; }
			}
			return best;
		}
		static float RayDistance(Collider2D c, Vector2 o, Vector2 dir)
		{
			if (DistanceTo(c, o) <= 0) return 0;
			Vector2 ctr = c.Center, h = c.HalfExtents;
			if (c.IsCircle)
			{
				Vector2 m = o - ctr; float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - h.x * h.x, disc = b * b - cc;
				if (disc < 0) return -1; float t = -b - (float)Math.Sqrt(disc); return t >= 0 ? t : -1;
			}
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 2; i++)
			{
				float oi = o[i], di = dir[i], lo = ctr[i] - h[i], hi = ctr[i] + h[i];
				if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return -1;
			}
			return tmin;
		}

		// One fixed step: move bodies, push dynamic ones out of solid colliders, report new contacts.
		internal static void Step(float dt)
		{
			var bodies = Engine.FindLive(typeof(Rigidbody2D), false).Cast<Rigidbody2D>().Where(b => b.bodyType != RigidbodyType2D.Static).ToList();
			if (bodies.Count == 0) { s_Contacts.Clear(); return; }
			// Colliders of other dynamic bodies first, so the walls and the floor have the last word in a pile.
			var solids = LiveColliders(AllLayers).Where(c => !c.isTrigger).OrderBy(c => c.attachedRigidbody?.bodyType != RigidbodyType2D.Dynamic).ToList();
			var contacts = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D rb in bodies)
			{
				bool dynamic = rb.bodyType == RigidbodyType2D.Dynamic;
				if (dynamic)
				{
					rb.m_Velocity += (gravity * rb.gravityScale + rb.m_Force / Math.Max(rb.mass, 1e-4f)) * dt;
					rb.m_Velocity *= 1f / (1f + rb.drag * dt);
				}
				rb.m_Force = Vector2.zero;
				if (rb.m_Velocity != Vector2.zero) rb.position += rb.m_Velocity * dt;
				if (!dynamic) continue;
				foreach (Collider2D own in solids.Where(c => c.attachedRigidbody == rb))
					foreach (Collider2D other in solids)
					{
						if (other.attachedRigidbody == rb || GetIgnoreLayerCollision(own.gameObject.layer, other.gameObject.layer)) continue;
						Vector2 push = Penetration(own, other, out bool touching);
						if (!touching) continue;
						if (push != Vector2.zero) rb.position += push;
						// A contact stops motion into the surface along the push axis, so bodies
						// neither bounce nor feel friction as they would with Unity's physics
						// materials.
						if (push.x != 0 && Math.Sign(push.x) != Math.Sign(rb.m_Velocity.x)) rb.m_Velocity.x = 0;
						if (push.y != 0 && Math.Sign(push.y) != Math.Sign(rb.m_Velocity.y)) rb.m_Velocity.y = 0;
						var key = own.m_InstanceId < other.m_InstanceId ? (own, other) : (other, own);
						// Only the frame in which a contact starts is reported; there is no
						// OnCollisionStay2D, OnCollisionExit2D or trigger message here, as there
						// is in Unity.
						if (contacts.Add(key) && !s_Contacts.Contains(key)) entered.Add((own, other));
					}
			}
			s_Contacts = contacts;
			foreach (var (a, b) in entered)
			{
				SendCollision(a, b);
				SendCollision(b, a);
			}
		}
		// How far to move a so it no longer overlaps b (zero when apart); shapes as their boxes.
		// touching: overlapping or within a millimetre.
		static Vector2 Penetration(Collider2D a, Collider2D b, out bool touching)
		{
			Vector2 d = a.Center - b.Center, ha = a.HalfExtents, hb = b.HalfExtents;
			float ox = ha.x + hb.x - Math.Abs(d.x), oy = ha.y + hb.y - Math.Abs(d.y);
			touching = ox > -1e-3f && oy > -1e-3f;
			if (a.IsCircle && b.IsCircle)
			{
				float pen = ha.x + hb.x - d.magnitude;
				touching = pen > -1e-3f;
				return pen <= 1e-5f ? Vector2.zero : (d == Vector2.zero ? new Vector2(0, 1) : d.normalized) * pen;
			}
			if (ox <= 1e-5f || oy <= 1e-5f) return Vector2.zero;
			return ox < oy ? new Vector2(d.x >= 0 ? ox : -ox, 0) : new Vector2(0, d.y >= 0 ? oy : -oy);
		}
		static void SendCollision(Collider2D self, Collider2D other)
		{
			if (!self || !self.gameObject.activeInHierarchy) return;
			var col = new Collision2D { collider = other };
			foreach (Component c in self.gameObject.m_Components.ToArray())
				if (c is MonoBehaviour mb && mb.m_EnabledCalled) Messages.Call(mb, "OnCollisionEnter2D", col);
		}
		internal static void Reset() { s_IgnoredLayerPairs.Clear(); s_Contacts.Clear(); gravity = new Vector2(0, -9.81f); queriesHitTriggers = true; }
	}
}
