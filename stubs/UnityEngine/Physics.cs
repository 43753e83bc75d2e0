// Stand-in for the Unity 4 engine (UnityEngine): colliders as spheres around their object, ray casts,
// trigger entries, the character controller and the rigid body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public enum CollisionFlags { None = 0 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }

		public CollisionFlags Move(Vector3 motion)
		{
			// Moves by the whole motion with no collision and always returns None, unlike Unity's
			// controller, which stops and slides against colliders.
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }

		/// <summary>
		/// There is no gravity or mass here, unlike a Unity rigid body: velocity changes only
		/// through AddForce or by being set.
		/// </summary>
		protected internal override void EngineUpdate() { transform.position += velocity * Time.deltaTime; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Live()
		{
			var live = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled && c.gameObject.activeInHierarchy) live.Add(c);
			return live;
		}

		/// <summary>Every collider whose sphere the ray enters ahead of its origin, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Live())
			{
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction), inside = c.radius * c.radius - (toCentre.sqrMagnitude - along * along);
				float t = along - MathF.Sqrt(Math.Max(inside, 0f));
				if (inside >= 0f && t >= 0f)
					hits.Add(new RaycastHit { collider = c, transform = c.transform, point = ray.origin + ray.direction * t, distance = t });
			}
			// Sorted nearest first here, while Unity gives RaycastAll hits in no set order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		/// <summary>Once a frame: OnTriggerEnter to both sides of each pair that starts to overlap, one of them a trigger.</summary>
		internal static void Step()
		{
			List<Collider> live = Live();
			Vector3[] at = live.Select(c => c.transform.position).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					float reach = a.radius + b.radius;
					// A trigger message needs no rigid body on either side here, unlike Unity.
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || (at[i] - at[j]).sqrMagnitude >= reach * reach) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b));
				}
			var left = new List<(Collider, Collider)>();
			foreach ((Collider a, Collider b) in touching)
				if (a && b && !now.Contains((a, b))) left.Add((a, b));
			touching = now;
			Trigger(entered, "OnTriggerEnter");
			Trigger(left, "OnTriggerExit");
		}

		/// <summary>An object's colliders (the hero's controller and capsule) are one body: it hears
		/// of another object once.</summary>
		static void Trigger(List<(Collider, Collider)> pairs, string message)
		{
			var sent = new HashSet<(GameObject, GameObject)>();
			foreach ((Collider a, Collider b) in pairs)
			{
				if (sent.Add((a.gameObject, b.gameObject))) Host.Notify(a.gameObject, message, b);
				if (sent.Add((b.gameObject, a.gameObject))) Host.Notify(b.gameObject, message, a);
			}
		}
	}
}
