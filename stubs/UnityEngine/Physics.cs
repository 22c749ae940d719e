// Stand-in for the engine's physics, plain: colliders are axis-aligned boxes from their
// transform and size (rotation is ignored); each fixed step moves rigidbodies and sends the
// trigger and collision messages; CharacterController.Move stops at solid colliders; Raycast
// meets the nearest box. Leaves out: rotation of shapes, friction, bounciness, joints, forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

	public class Collider : Component
	{
		bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
		// Stand-in only: the box's size and centre in local units (the engine's BoxCollider has these).
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public Vector3 center;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal virtual Vector3 LocalSize { get { return size; } }
		internal bool Live { get { return enabledValue && !destroyed && go.inScene && go.activeInHierarchy; } }
		internal Vector3 Min { get { return Centre - Extents; } }
		internal Vector3 Max { get { return Centre + Extents; } }
		internal Vector3 Centre { get { return transform.TransformPoint(center); } }
		internal Vector3 Extents
		{
			get
			{
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			}
		}
	}

	/// <summary>
	/// A sphere here is the axis-aligned cube of side 2 × radius, so things can touch its corners
	/// where the engine's round SphereCollider would leave a gap.
	/// </summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, radius * 2f, radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
	}

	/// <summary>
	/// A MeshCollider here ignores any mesh and acts as the plain size box (1×1×1 by default),
	/// while the engine's collides with the mesh shape.
	/// </summary>
	public class MeshCollider : Collider { }

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }

		/// <summary>
		/// Moves along x, then y, then z, each stopped at the first solid box. Unlike the engine's
		/// controller there is no sliding along slopes, no step offset, no slope limit and no skin
		/// width.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> hits = new List<Collider>();
			for (int axis = 0; axis < 3; axis++)
			{
				float amount = axis == 0 ? motion.x : (axis == 1 ? motion.y : motion.z);
				if (amount == 0f) continue;
				Collider hit;
				float moved = Physics.Sweep(this, axis, amount, out hit);
				Vector3 p = transform.position;
				if (axis == 0) p.x += moved; else if (axis == 1) p.y += moved; else p.z += moved;
				transform.position = p;
				if (hit != null)
				{
					if (axis == 1) flags |= amount < 0f ? CollisionFlags.Below : CollisionFlags.Above;
					else flags |= CollisionFlags.Sides;
					if (!hits.Contains(hit)) hits.Add(hit);
				}
			}
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			float dt = Time.deltaTime > 0f ? Time.deltaTime : 1f;
			velocity = (transform.position - start) / dt;
			foreach (Collider hit in hits)
				Host.Send(go, "OnControllerColliderHit", new ControllerColliderHit(hit, motion), SendMessageOptions.DontRequireReceiver, 0);
			Physics.UpdateTriggers(this);
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; private set; }
		public Vector3 moveDirection { get; private set; }
		internal ControllerColliderHit(Collider hit, Vector3 motion) { collider = hit; moveDirection = motion.normalized; }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public Transform transform { get { return collider.transform; } }
		internal Collision(Collider other) { collider = other; }
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		static readonly HashSet<long> ignoredLayers = new HashSet<long>();
		static readonly List<KeyValuePair<Collider, Collider>> ignoredPairs = new List<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			ignoredLayers.Clear();
			ignoredPairs.Clear();
			touching.Clear();
			contacts.Clear();
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			ignoredPairs.RemoveAll(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a));
			if (ignore) ignoredPairs.Add(new KeyValuePair<Collider, Collider>(a, b));
		}
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			long key = LayerKey(layer1, layer2);
			if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}
		static long LayerKey(int a, int b) { return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a; }

		// As in the engine, IgnoreCollision pairs still meet as triggers; ignored layers don't.
		internal static bool Ignored(Collider a, Collider b, bool asTrigger = false)
		{
			if (a.gameObject == b.gameObject) return true;
			if (ignoredLayers.Contains(LayerKey(a.gameObject.layer, b.gameObject.layer))) return true;
			if (asTrigger) return false;
			foreach (KeyValuePair<Collider, Collider> p in ignoredPairs)
				if ((p.Key == a && p.Value == b) || (p.Key == b && p.Value == a)) return true;
			return false;
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Collider b, float skin)
		{
			Vector3 bmin = b.Min, bmax = b.Max;
			return amin.x < bmax.x - skin && amax.x > bmin.x + skin && amin.y < bmax.y - skin && amax.y > bmin.y + skin && amin.z < bmax.z - skin && amax.z > bmin.z + skin;
		}

		/// How far a box may move along one axis before it meets a solid collider.
		internal static float Sweep(Collider self, int axis, float amount, out Collider hit)
		{
			hit = null;
			Vector3 min = self.Min, max = self.Max;
			float allowed = amount;
			foreach (Collider other in Host.All<Collider>())
			{
				if (other == self || other.isTrigger || !other.Live || Ignored(self, other)) continue;
				if (Overlap(min, max, other, 1e-4f)) continue;
				Vector3 omin = other.Min, omax = other.Max;
				bool across = true;
				for (int k = 0; k < 3; k++)
					if (k != axis && !(Get(min, k) < Get(omax, k) - 1e-4f && Get(max, k) > Get(omin, k) + 1e-4f)) across = false;
				if (!across) continue;
				if (amount > 0f)
				{
					float gap = Get(omin, axis) - Get(max, axis);
					if (gap >= -1e-4f && gap < allowed) { allowed = Math.Max(0f, gap); hit = other; }
				}
				else
				{
					float gap = Get(omax, axis) - Get(min, axis);
					if (gap <= 1e-4f && gap > allowed) { allowed = Math.Min(0f, gap); hit = other; }
				}
			}
			return allowed;
		}
		static float Get(Vector3 v, int k) { return k == 0 ? v.x : (k == 1 ? v.y : v.z); }

		static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
		{
			return a.GetHashCode() < b.GetHashCode() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
		}

		/// Sends the trigger messages between one collider and the triggers it meets now.
		internal static void UpdateTriggers(Collider self)
		{
			foreach (Collider other in Host.All<Collider>())
			{
				if (other == self || !other.Live || !(self.isTrigger || other.isTrigger) || Ignored(self, other, true)) continue;
				KeyValuePair<Collider, Collider> key = Pair(self, other);
				bool now = Overlap(self.Min, self.Max, other, 0f);
				if (now && touching.Add(key)) TriggerMessage("OnTriggerEnter", self, other);
				else if (!now && touching.Remove(key)) TriggerMessage("OnTriggerExit", self, other);
			}
		}

		static void TriggerMessage(string message, Collider a, Collider b)
		{
			if (!a.destroyed && a.gameObject.activeInHierarchy) Message(a, message, b);
			if (!b.destroyed && b.gameObject.activeInHierarchy) Message(b, message, a);
		}

		/// A physics message goes to the collider's object and, when another, its attached Rigidbody's object.
		static void Message(Collider c, string message, object arg)
		{
			Host.Send(c.gameObject, message, arg, SendMessageOptions.DontRequireReceiver, 0);
			Rigidbody body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) Host.Send(body.gameObject, message, arg, SendMessageOptions.DontRequireReceiver, 0);
		}

		/// One fixed step: rigidbodies move, then trigger and collision messages go out.
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Host.All<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				if (body.drag > 0f) body.velocity *= 1f / (1f + body.drag * dt);
				Collider col = body.GetComponent<Collider>();
				Vector3 p = body.transform.position;
				if (col == null || col.isTrigger || !col.Live)
				{
					body.transform.position = p + body.velocity * dt;
					continue;
				}
				for (int axis = 0; axis < 3; axis++)
				{
					float amount = Get(body.velocity, axis) * dt;
					if (amount == 0f) continue;
					Collider hit;
					float moved = Sweep(col, axis, amount, out hit);
					Vector3 q = body.transform.position;
					if (axis == 0) q.x += moved; else if (axis == 1) q.y += moved; else q.z += moved;
					body.transform.position = q;
					if (hit == null) continue;
					Vector3 v = body.velocity;
					if (axis == 0) v.x = 0f; else if (axis == 1) v.y = 0f; else v.z = 0f;
					body.velocity = v;
					if (contacts.Add(Pair(col, hit)))
					{
						Host.Send(body.gameObject, "OnCollisionEnter", new Collision(hit), SendMessageOptions.DontRequireReceiver, 0);
						Message(hit, "OnCollisionEnter", new Collision(col));
					}
				}
			}
			List<Collider> all = Host.All<Collider>();
			contacts.RemoveWhere(p => !p.Key.Live || !p.Value.Live || !Overlap(Grow(p.Key, true), Grow(p.Key, false), p.Value, 0f));
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Trigger pairs are found here even when neither collider has a Rigidbody. The
					// engine sends trigger messages only when one of the pair has one or is a
					// CharacterController.
					if (!a.Live || !b.Live || !(a.isTrigger || b.isTrigger) || Ignored(a, b, true)) continue;
					if (Overlap(a.Min, a.Max, b, 0f)) now.Add(Pair(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in new List<KeyValuePair<Collider, Collider>>(touching))
				if (!now.Contains(p))
				{
					touching.Remove(p);
					if (!p.Key.destroyed && !p.Value.destroyed) TriggerMessage("OnTriggerExit", p.Key, p.Value);
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
			{
				if (p.Key.destroyed || p.Value.destroyed) continue;
				TriggerMessage(touching.Add(p) ? "OnTriggerEnter" : "OnTriggerStay", p.Key, p.Value);
			}
		}
		static Vector3 Grow(Collider c, bool min)
		{
			Vector3 d = new Vector3(0.01f, 0.01f, 0.01f);
			return min ? c.Min - d : c.Max + d;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction.normalized), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		internal static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Host.All<Collider>())
			{
				if (!c.Live || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				float t;
				if (!Enter(ray, c.Min, c.Max, out t) || t > best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
			}
			return hitInfo.collider != null;
		}

		// Where the ray enters the box; a ray that starts inside a box doesn't meet it.
		static bool Enter(Ray ray, Vector3 min, Vector3 max, out float t)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			t = 0f;
			for (int k = 0; k < 3; k++)
			{
				float o = Get(ray.origin, k), d = Get(ray.direction, k), lo = Get(min, k), hi = Get(max, k);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			if (near < 0f) return false;
			t = near;
			return true;
		}
	}
}
