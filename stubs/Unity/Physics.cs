// A plain stand-in for the Unity engine: 2D bodies, box colliders, contacts and queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	/// <summary>A body that moves by its velocity, falls under gravity unless kinematic, and stands
	/// on the solid colliders of other bodies and of the scene, which slow it by friction.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			Rigidbody2D b = (Rigidbody2D)copy;
			b.velocity = velocity;
			b.gravityScale = gravityScale;
			b.isKinematic = isKinematic;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>The body that carries this collider: its own object's or the nearest parent's.</summary>
		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D b = t.gameObject.GetComponent<Rigidbody2D> ();
					if (b != null) {
						return b;
					}
				}
				return null;
			}
		}

		/// <summary>The collider's box in the world: min x, min y, max x, max y.</summary>
		internal virtual float[] Box ()
		{
			Vector3 p = transform.position;
			return new float[] { p.x, p.y, p.x, p.y };
		}

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			((Collider2D)copy).isTrigger = isTrigger;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		internal override float[] Box ()
		{
			// The box stays aligned with the world axes and ignores the transform's rotation,
			// unlike Unity, whose box collider turns with its object.
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.TransformPoint (new Vector3 (offset.x, offset.y, 0));
			float hx = Math.Abs (size.x * s.x) / 2, hy = Math.Abs (size.y * s.y) / 2;
			return new float[] { c.x - hx, c.y - hy, c.x + hx, c.y + hy };
		}

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			base.CopyTo (copy, remap);
			BoxCollider2D b = (BoxCollider2D)copy;
			b.size = size;
			b.offset = offset;
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		/// <summary>
		/// The hit in this stub carries only the collider, unlike Unity's, which also gives point,
		/// normal, distance and fraction.
		/// </summary>
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);

		/// <summary>The engine's default friction: a body that stands on a solid slows sideways by
		/// this share of its weight.</summary>
		const float Friction = 0.4f;
		const float Touch = 0.01f;
		static readonly HashSet<long> ignored = new HashSet<long> ();
		static readonly HashSet<Tuple<Collider2D, Collider2D>> triggers = new HashSet<Tuple<Collider2D, Collider2D>> ();
		static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>> ();

		/// <summary>Keeps two layers apart, as the engine's collision matrix does.</summary>
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
		{
			long key = Key (layer1, layer2);
			if (ignore) {
				ignored.Add (key);
			} else {
				ignored.Remove (key);
			}
		}

		static long Key (int a, int b)
		{
			return Math.Min (a, b) * 64L + Math.Max (a, b);
		}

		internal static void Reset ()
		{
			triggers.Clear ();
			touching.Clear ();
		}

		static List<Collider2D> Colliders ()
		{
			List<Collider2D> list = new List<Collider2D> ();
			foreach (GameObject go in Host.SceneObjects ()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					Collider2D col = c as Collider2D;
					if (col != null && col.enabled && !col.destroyed) {
						list.Add (col);
					}
				}
			}
			return list;
		}

		static bool CanMeet (Collider2D a, Collider2D b)
		{
			Rigidbody2D ba = a.attachedRigidbody, bb = b.attachedRigidbody;
			if (ba == null && bb == null) {
				return false;
			}
			if (ReferenceEquals (ba, bb)) {
				return false;
			}
			return !ignored.Contains (Key (a.gameObject.layer, b.gameObject.layer));
		}

		static bool Overlap (float[] a, float[] b, float slack)
		{
			return a [0] < b [2] + slack && b [0] < a [2] + slack && a [1] < b [3] + slack && b [1] < a [3] + slack;
		}

		/// <summary>One physics step: bodies move, solids push them out, then contacts send their
		/// messages.</summary>
		internal static void Step (float dt)
		{
			List<Collider2D> all = Colliders ();
			foreach (GameObject go in Host.SceneObjects ()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				if (body == null || !go.activeInHierarchy) {
					continue;
				}
				if (!body.isKinematic) {
					body.velocity = body.velocity + gravity * (body.gravityScale * dt);
				}
				Transform t = go.transform;
				t.position = t.position + (Vector3)(body.velocity * dt);
				if (!body.isKinematic && PushOut (body, all)) {
					float slow = Friction * -gravity.y * body.gravityScale * dt;
					float vx = body.velocity.x;
					body.velocity = new Vector2 (Math.Abs (vx) <= slow ? 0 : vx - Math.Sign (vx) * slow, body.velocity.y);
				}
			}
			Contacts (all);
		}

		/// <summary>Pushes the body out of the solids it overlaps; true when one holds it up.</summary>
		static bool PushOut (Rigidbody2D body, List<Collider2D> all)
		{
			bool standing = false;
			foreach (Collider2D mine in all) {
				if (mine.isTrigger || !ReferenceEquals (mine.attachedRigidbody, body)) {
					continue;
				}
				foreach (Collider2D other in all) {
					if (other.isTrigger || !CanMeet (mine, other)) {
						continue;
					}
					float[] a = mine.Box (), b = other.Box ();
					if (!Overlap (a, b, 0)) {
						continue;
					}
					float left = a [2] - b [0], right = b [2] - a [0], down = a [3] - b [1], up = b [3] - a [1];
					float dx = left < right ? -left : right, dy = down < up ? -down : up;
					Transform t = body.transform;
					if (Math.Abs (dx) < Math.Abs (dy)) {
						t.position = t.position + new Vector3 (dx, 0, 0);
						if (dx * body.velocity.x < 0) {
							body.velocity = new Vector2 (0, body.velocity.y);
						}
					} else {
						t.position = t.position + new Vector3 (0, dy, 0);
						standing |= dy > 0;
						if (dy * body.velocity.y < 0) {
							body.velocity = new Vector2 (body.velocity.x, 0);
						}
					}
				}
			}
			return standing;
		}

		static void Contacts (List<Collider2D> all)
		{
			HashSet<Tuple<Collider2D, Collider2D>> nowTriggers = new HashSet<Tuple<Collider2D, Collider2D>> ();
			HashSet<Tuple<Collider2D, Collider2D>> nowTouching = new HashSet<Tuple<Collider2D, Collider2D>> ();
			List<Action> messages = new List<Action> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all [i], b = all [j];
					if (!CanMeet (a, b)) {
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if (!Overlap (a.Box (), b.Box (), trigger ? 0 : Touch)) {
						continue;
					}
					Tuple<Collider2D, Collider2D> pair = Tuple.Create (a, b);
					if (trigger) {
						nowTriggers.Add (pair);
						string message = triggers.Contains (pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
						messages.Add (() => Tell (a, message, b));
						messages.Add (() => Tell (b, message, a));
					} else {
						nowTouching.Add (pair);
						string message = touching.Contains (pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
						messages.Add (() => Tell (a, message, new Collision2D { collider = b }));
						messages.Add (() => Tell (b, message, new Collision2D { collider = a }));
					}
				}
			}
			// Only collisions that end get an exit message. A trigger pair that stops overlapping
			// just drops out of the set with no OnTriggerExit2D, unlike Unity, which sends it.
			foreach (Tuple<Collider2D, Collider2D> pair in touching) {
				if (!nowTouching.Contains (pair) && pair.Item1 && pair.Item2) {
					Collider2D a = pair.Item1, b = pair.Item2;
					messages.Add (() => Tell (a, "OnCollisionExit2D", new Collision2D { collider = b }));
					messages.Add (() => Tell (b, "OnCollisionExit2D", new Collision2D { collider = a }));
				}
			}
			triggers.Clear ();
			triggers.UnionWith (nowTriggers);
			touching.Clear ();
			touching.UnionWith (nowTouching);
			foreach (Action m in messages) {
				m ();
			}
		}

		/// <summary>A contact is told to the collider's object and to its body's object.</summary>
		static void Tell (Collider2D to, string message, object about)
		{
			if (!to || !to.gameObject.activeInHierarchy) {
				return;
			}
			Host.SendToAll (to.gameObject, message, about);
			Rigidbody2D body = to.attachedRigidbody;
			if (body != null && !ReferenceEquals (body.gameObject, to.gameObject)) {
				Host.SendToAll (body.gameObject, message, about);
			}
		}

		/// <summary>The first collider on the mask that the circle touches, or null.</summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask)
		{
			foreach (Collider2D c in Colliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				float[] b = c.Box ();
				float nx = Mathf.Clamp (point.x, b [0], b [2]), ny = Mathf.Clamp (point.y, b [1], b [3]);
				float dx = point.x - nx, dy = point.y - ny;
				if (dx * dx + dy * dy <= radius * radius) {
					return c;
				}
			}
			return null;
		}

		/// <summary>The nearest collider on the mask that the line from start to end crosses.</summary>
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D ();
			float bestT = float.MaxValue;
			Vector2 d = end - start;
			foreach (Collider2D c in Colliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				float[] b = c.Box ();
				float t0 = 0, t1 = 1;
				if (Clip (start.x, d.x, b [0], b [2], ref t0, ref t1) && Clip (start.y, d.y, b [1], b [3], ref t0, ref t1) && t0 < bestT) {
					bestT = t0;
					best.collider = c;
				}
			}
			return best;
		}

		static bool Clip (float p, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs (d) < 1e-9f) {
				return p >= min && p <= max;
			}
			float a = (min - p) / d, b = (max - p) / d;
			if (a > b) {
				float s = a; a = b; b = s;
			}
			t0 = Math.Max (t0, a);
			t1 = Math.Min (t1, b);
			return t0 <= t1;
		}
	}
}
