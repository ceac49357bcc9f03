// Stand-in for the Unity engine: sphere colliders, rigidbodies, ray casts and a flat terrain.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public float mass = 1;
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}

		/// <summary>
		/// The position is ignored here, so no torque results; Unity also turns the body by the
		/// force's offset from its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		// The nearest collider the ray enters; colliders that hold the origin, and the Ignore Raycast layer, are left out.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Colliders())
			{
				if (c.gameObject.layer == 2) continue;
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - c.radius * c.radius;
				if (k <= 0 || b > 0 || b * b < k) continue;
				float t = -b - (float)Math.Sqrt(b * b - k);
				if (t > hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Terrain : Object
	{
		public static Terrain activeTerrain = new Terrain();
		public float height;
		/// <summary>
		/// One fixed height for every position here; Unity samples the terrain's heightmap.
		/// </summary>
		public float SampleHeight(Vector3 worldPosition) { return height; }
	}
}
