// Stand-in for the Unity engine, not Unity's own code: plain physics. A collider is a box at its
// transform's position, sized by its localScale; bodies fall, move and stop against solid colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal Vector3 half => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)) / 2;
		public Rigidbody attachedRigidbody => (Rigidbody)GetComponentInParent(typeof(Rigidbody));
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		internal Vector3 before;

		/// <summary>
		/// Velocity changes at once here, while Unity applies a force added in its default mode
		/// during the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
		/// <summary>Pushes away from the centre, with a force that falls to 0 at the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude < explosionRadius)
				AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();
		static HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		internal static void Reset()
		{
			ignored.Clear(); touching.Clear(); ignoredLayers.Clear();
		}

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}
		public static void IgnoreLayerCollision(int a, int b)
		{
			ignoredLayers.Add((a, b));
			ignoredLayers.Add((b, a));
		}
		static bool Ignored(Collider a, Collider b) => ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));
		static List<Collider> Live() => Host.Scene<Collider>().Where(c => c.enabled).ToList();

		/// <summary>
		/// No layer mask is applied here, so colliders on the Ignore Raycast layer, which Unity's
		/// default mask skips, are hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
		/// <summary>The nearest collider along the ray; one that the ray starts inside is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray, out hitInfo, maxDistance, c => false);

		internal static bool Cast(Ray ray, out RaycastHit hit, float maxDistance, Func<Collider, bool> skip)
		{
			hit = default;
			foreach (Collider c in Live().Where(c => !skip(c)))
			{
				float near = 0, far = float.PositiveInfinity;
				Vector3 p = c.transform.position, h = c.half;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < p[i] - h[i] || o > p[i] + h[i])
							far = -1;
						continue;
					}
					float t1 = (p[i] - h[i] - o) / d, t2 = (p[i] + h[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				bool inside = Enumerable.Range(0, 3).All(i => Math.Abs(ray.origin[i] - p[i]) < h[i]);
				if (near <= far && !inside && near <= maxDistance && (hit.collider is null || near < hit.distance))
					hit = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
			}
			return !(hit.collider is null);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Live().Where(c =>
		{
			Vector3 p = c.transform.position, h = c.half, closest = position;
			for (int i = 0; i < 3; i++)
				closest[i] = Mathf.Clamp(position[i], p[i] - h[i], p[i] + h[i]);
			return (closest - position).sqrMagnitude <= radius * radius;
		}).ToArray();

		static bool Overlap(Collider a, Collider b, float skin) =>
			Enumerable.Range(0, 3).All(i => Math.Abs(a.transform.position[i] - b.transform.position[i]) < a.half[i] + b.half[i] + skin);

		static Vector3 Velocity(Collider c) => c.attachedRigidbody is Rigidbody r ? (r.isKinematic ? r.velocity : r.before) : Vector3.zero;

		/// <summary>One fixed step: gravity and motion, then the pairs that start touching, then the particles.</summary>
		internal static void Step()
		{
			List<Collider> colliders = Live();
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody rb in Host.Scene<Rigidbody>().Where(b => !b.isKinematic))
			{
				if (rb.useGravity)
					rb.velocity += new Vector3(0, -9.81f, 0) * dt;
				rb.before = rb.velocity;
				Collider own = rb.collider;
				bool solid = own && own.enabled && !own.isTrigger;
				// Axis by axis, so a body that lands on a floor can still slide along it.
				for (int i = 0; i < 3; i++)
				{
					var walls = colliders.Where(c => solid && c.gameObject != rb.gameObject && !c.isTrigger && !Ignored(own, c) && !Overlap(own, c, -1e-4f)).ToList();
					Vector3 p = rb.transform.position;
					p[i] += rb.velocity[i] * dt;
					rb.transform.position = p;
					foreach (Collider c in walls.Where(c => Overlap(own, c, -1e-4f)))
					{
						// Stops flush against the collider it ran into.
						p[i] = c.transform.position[i] - Math.Sign(rb.velocity[i]) * (c.half[i] + own.half[i]);
						rb.transform.position = p;
						Vector3 v = rb.velocity;
						v[i] = 0;
						rb.velocity = v;
					}
				}
			}

			var now = new HashSet<(Collider, Collider)>();
			var started = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Collision messages here need some Rigidbody in the pair, kinematic or not;
					// Unity sends OnCollisionEnter only when at least one has a non-kinematic
					// Rigidbody.
					if (a.gameObject == b.gameObject || (a.attachedRigidbody is null && b.attachedRigidbody is null) || Ignored(a, b) || !Overlap(a, b, 0.01f))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						started.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in started)
			{
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
					continue;
				}
				Vector3 relative = Velocity(a) - Velocity(b);
				a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, relativeVelocity = relative });
				b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, relativeVelocity = -relative });
			}

			// An emitting particle system reaches the first collider 10 units along its forward.
			foreach (ParticleEmitter e in Host.Scene<ParticleEmitter>().Where(e => e.emit))
				if (Cast(new Ray(e.transform.position, e.transform.forward), out RaycastHit hit, 10, c => SelfOrParent(c.transform, e.transform)))
					e.gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject);
		}

		static bool SelfOrParent(Transform t, Transform of)
		{
			for (; !(of is null); of = of.parent)
				if (of == t)
					return true;
			return false;
		}
	}
}
