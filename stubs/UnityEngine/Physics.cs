// Stand-in for Unity's physics and navigation (UnityEngine): colliders as world boxes, rays,
// contact messages, a simple Rigidbody and a NavMeshAgent that walks straight to its destination.
// A plain replacement that lets the game's scripts run; not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Shapes every collider as a box aligned with the world axes, and moves agents and bodies once
	/// per frame by Time.deltaTime. Unity, by contrast, keeps oriented boxes, true spheres and
	/// capsules, and steps physics at a fixed rate.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
		/// <summary>The Rigidbody this collider moves with: its own or the nearest parent's.</summary>
		internal Rigidbody attachedRigidbody {
			get { for (var t = transform; t; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
		}

		public bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			Bounds b = bounds;
			if (b.Contains (ray.origin) || !b.IntersectRay (ray, out float d) || d > maxDistance) return false;
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint (d) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds (transform.TransformPoint (center), size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds (transform.TransformPoint (center), Vector3.one * radius * 2); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public override Bounds bounds {
			get { return new Bounds (transform.TransformPoint (center), new Vector3 (radius * 2, Mathf.Max (height, radius * 2), radius * 2)); }
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool useGravity = true;

		/// <summary>
		/// The force is added to velocity at once and has no mass, as if the mass were 1. Unity
		/// divides a force by the body's mass.
		/// </summary>
		public void AddForce (Vector3 force) { velocity += force * 0.02f; }

		// Moves by velocity, held back from entering a solid collider that has no Rigidbody.
		internal void Step (float dt, List<Collider> colliders, HashSet<(Collider, Collider)> touching)
		{
			if (useGravity) velocity += Vector3.up * -9.81f * dt;
			velocity *= Mathf.Clamp01 (1f - drag * dt);
			Vector3 move = velocity * dt;
			Collider own = GetComponent<Collider> ();
			if (!own || !own.enabled || own.isTrigger) { transform.position += move; return; }
			var solids = colliders.Where (c => !c.isTrigger && !c.rigidbody && c.transform.root != transform.root).ToList ();
			// A body a script has moved into a solid (as the sword pick-up moves the player) is pushed
			// out the shortest way, as Unity's solver does, unless that is over half its own size.
			foreach (var c in solids.Where (s => s.bounds.Intersects (own.bounds)).ToList ()) {
				Bounds a = own.bounds, b = c.bounds;
				var ways = new[] { new Vector3 (b.max.x - a.min.x, 0, 0), new Vector3 (b.min.x - a.max.x, 0, 0), new Vector3 (0, b.max.y - a.min.y, 0),
					new Vector3 (0, b.min.y - a.max.y, 0), new Vector3 (0, 0, b.max.z - a.min.z), new Vector3 (0, 0, b.min.z - a.max.z) };
				Vector3 way = ways.OrderBy (w => w.magnitude).First ();
				if (way.magnitude >= Vector3.Scale (a.extents, way.normalized).magnitude) continue;
				transform.position += way;
				if (Vector3.Dot (velocity, way) < 0) velocity -= way.normalized * Vector3.Dot (velocity, way.normalized);
				touching.Add (Physics.Pair (own, c));
			}
			int steps = Mathf.Clamp ((int)System.Math.Ceiling (move.magnitude / 0.1f), 1, 200);
			for (int i = 0; i < steps; i++)
				for (int axis = 0; axis < 3; axis++) {
					Vector3 delta = new Vector3 (axis == 0 ? move.x : 0, axis == 1 ? move.y : 0, axis == 2 ? move.z : 0) / steps;
					if (delta == Vector3.zero) continue;
					Bounds before = own.bounds;
					transform.position += delta;
					Bounds after = own.bounds;
					Collider blocker = solids.FirstOrDefault (c => c.bounds.Intersects (after) && !c.bounds.Intersects (before));
					if (blocker == null) continue;
					transform.position -= delta;
					velocity = new Vector3 (axis == 0 ? 0 : velocity.x, axis == 1 ? 0 : velocity.y, axis == 2 ? 0 : velocity.z);
					move = new Vector3 (axis == 0 ? 0 : move.x, axis == 1 ? 0 : move.y, axis == 2 ? 0 : move.z);
					touching.Add (Physics.Pair (own, blocker));
				}
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 target;
		bool hasTarget;
		public Vector3 destination { get { return hasTarget ? target : transform.position; } set { SetDestination (value); } }
		public bool SetDestination (Vector3 position) { target = position; hasTarget = true; return true; }

		internal void Step (float dt)
		{
			Vector3 way = target - transform.position;
			way.y = 0;   // it walks on the ground: its height doesn't follow the destination's
			if (!enabled || !hasTarget || way.magnitude < 1e-4f) return;
			// The agent moves at full speed from the first frame and turns to face its way at
			// once. Unity's agent speeds up by its acceleration and turns at its angular speed.
			transform.position += way.normalized * Mathf.Min (speed * dt, way.magnitude);
			transform.rotation = Quaternion.LookRotation (way);
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		internal static IEnumerable<Collider> Colliders () { return Host.ActiveComponents ().OfType<Collider> ().Where (c => c.enabled); }
		internal static (Collider, Collider) Pair (Collider a, Collider b) { return a.id < b.id ? (a, b) : (b, a); }

		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray, out hit, Mathf.Infinity); }
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			return Raycast (new Ray (origin, direction), out hit, maxDistance);
		}
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			var hits = RaycastAll (ray, maxDistance);
			hit = hits.FirstOrDefault ();
			return hits.Length > 0;
		}
		public static RaycastHit[] RaycastAll (Ray ray) { return RaycastAll (ray, Mathf.Infinity); }
		static RaycastHit[] RaycastAll (Ray ray, float maxDistance)
		{
			var hits = new List<RaycastHit> ();
			foreach (var c in Colliders ())
				if (c.Raycast (ray, out RaycastHit hit, maxDistance)) hits.Add (hit);
			// Hits are sorted nearest first here. Unity's RaycastAll gives them in no guaranteed
			// order.
			return hits.OrderBy (h => h.distance).ToArray ();
		}
		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit)
		{
			return Raycast (new Ray (start, end - start), out hit, Vector3.Distance (start, end));
		}
		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders ().Where (c => {
				Bounds b = c.bounds;
				Vector3 nearest = new Vector3 (Mathf.Clamp (position.x, b.min.x, b.max.x), Mathf.Clamp (position.y, b.min.y, b.max.y), Mathf.Clamp (position.z, b.min.z, b.max.z));
				return Vector3.Distance (nearest, position) <= radius;
			}).ToArray ();
		}

		// After the frame's moves: agents and bodies move, then pairs that begin to touch get
		// OnTriggerEnter (either a trigger) or OnCollisionEnter (either with a Rigidbody).
		internal static void Step ()
		{
			foreach (var agent in Host.ActiveComponents ().OfType<NavMeshAgent> ().ToList ()) agent.Step (Time.deltaTime);
			var touching = new HashSet<(Collider, Collider)> ();
			var all = Colliders ().ToList ();
			foreach (var body in Host.ActiveComponents ().OfType<Rigidbody> ().ToList ()) body.Step (Time.deltaTime, all, touching);
			// Colliders of one object or of one Rigidbody are one body and never touch each other.
			var bodies = all.Select (c => c.attachedRigidbody).ToList ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].gameObject != all[j].gameObject && (!bodies[i] || bodies[i] != bodies[j]) && all[i].bounds.Intersects (all[j].bounds))
						touching.Add (Pair (all[i], all[j]));
			foreach (var (a, b) in touching.Where (p => !contacts.Contains (p)).ToList ()) {
				if (!a || !b || !a.enabled || !b.enabled) continue;
				// Trigger messages are sent here even when neither collider has a Rigidbody,
				// unlike Unity, which needs a Rigidbody on one of the pair. Only Enter messages
				// are sent, with no Stay or Exit.
				if (a.isTrigger || b.isTrigger) {
					Host.SendToObject (a.gameObject, "OnTriggerEnter", b);
					Host.SendToObject (b.gameObject, "OnTriggerEnter", a);
				} else if (a.rigidbody || b.rigidbody) {
					Host.SendToObject (a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Host.SendToObject (b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			contacts = touching;
		}
	}
}
