// Stand-in for the Unity engine's physics: every enabled collider is a sphere of its radius around its object; overlaps
// raise the trigger and collision messages each frame (none to a collider disabled meanwhile), and the casts test the
// same spheres.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody> (); } }
	}

	public class SphereCollider : Collider { }

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>Forces are only recorded.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 lastForce;
		public void AddForce (Vector3 force) { lastForce = force; }
		/// <summary>
		/// Ignores radius, upwardsModifier and mode. Unlike Unity, the force does not fall off with
		/// distance or stop beyond radius.
		/// </summary>
		public void AddExplosionForce (float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) { lastForce = (transform.position - position).normalized * force; }
	}

	public class Collision
	{
		public Collision (Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		static List<Collider> Active ()
		{
			return Engine.ActiveComponents ().OfType<Collider> ().Where (c => c.enabled).ToList ();
		}

		internal static void Step () { Engine.StepPhysics (Active ()); }

		/// <summary>The nearest sphere that the ray enters within maxDistance.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Active ()) {
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot (m, d), q = m.sqrMagnitude - c.radius * c.radius;
				if (q > 0 && b > 0)
					continue;
				float disc = b * b - q;
				if (disc < 0)
					continue;
				// An origin inside a sphere hits at distance 0 here, while Unity's Raycast does
				// not detect colliders that contain its origin.
				float t = Math.Max (0, -b - (float)Math.Sqrt (disc));
				if (t <= best) {
					best = t;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast (start, end - start, out hitInfo, Vector3.Distance (start, end));
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Active ().Where (c => Vector3.Distance (c.transform.position, position) <= radius + c.radius).ToArray ();
		}
	}
}
