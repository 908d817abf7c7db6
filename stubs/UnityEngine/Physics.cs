// Stand-in for Unity's physics (colliders, Rigidbody, Physics.Raycast): data holders, no physics engine;
// raycasts are answered from the colliders' world bounds.
using System;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2,
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// The world axis-aligned box around the collider.
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds() { return BoxAround(Vector3.zero, Vector3.one); }

		// Axis-aligned world box around a local box, through the transform's position, rotation and scale.
		internal Bounds BoxAround(Vector3 center, Vector3 size)
		{
			Transform t = transform;
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? -e.x : e.x, (i & 2) != 0 ? -e.y : e.y, (i & 4) != 0 ? -e.z : e.z)));
			return b;
		}

		internal float MaxScale()
		{
			Vector3 s = transform.lossyScale;
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override Bounds WorldBounds() { return BoxAround(m_Center, m_Size); }
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal override Bounds WorldBounds()
		{
			float r = Math.Abs(m_Radius) * MaxScale();
			return new Bounds(transform.TransformPoint(m_Center), new Vector3(r, r, r) * 2f);
		}
	}

	// Upright (along the local y axis).
	public class CapsuleCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		internal override Bounds WorldBounds()
		{
			float d = Math.Abs(m_Radius) * 2f;
			return BoxAround(m_Center, new Vector3(d, Math.Max(d, Math.Abs(m_Height)), d));
		}
	}

	// No mesh here: the unit cube of its transform.
	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity;
		[SerializeField] Vector3 m_AngularVelocity;
		[SerializeField] float m_Mass = 1f;
		[SerializeField] bool m_UseGravity = true;
		[SerializeField] bool m_IsKinematic;
		bool m_Sleeping;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		// The velocity change one physics step of the force makes.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (m_IsKinematic) return;
			float m = m_Mass > 0f ? m_Mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: m_Velocity += force * (Time.fixedDeltaTime / m); break;
				case ForceMode.Acceleration: m_Velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: m_Velocity += force / m; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
			m_Sleeping = false;
		}

		public bool IsSleeping() { return m_Sleeping; }
		public void Sleep() { m_Sleeping = true; }
		public void WakeUp() { m_Sleeping = false; }

		/// <summary>
		/// The move happens at once in this stub; Unity applies it in the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public partial struct RaycastHit
	{
		Collider m_Collider;

		public Collider collider { get { return m_Collider; } set { m_Collider = value; } }
		/// <summary>
		/// This is always the collider's own transform here. Unity gives the attached Rigidbody's
		/// transform when there is one, which differs for a collider on a child of the body.
		/// </summary>
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		// Unity's default: every layer but "Ignore Raycast" (2).
		const int kDefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreLayerCollision(int layer1, int layer2) { }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray, out hitInfo, Mathf.Infinity, kDefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray, out hitInfo, maxDistance, kDefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(ray, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Cast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, kDefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(new Ray(origin, direction), out hitInfo, maxDistance, kDefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Cast(new Ray(origin, direction), out hit, maxDistance, kDefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, float maxDistance)
		{
			RaycastHit hit;
			return Cast(ray, out hit, maxDistance, kDefaultRaycastLayers);
		}

		// The nearest enabled collider of an active object on a layer of the mask whose world bounds the ray
		// meets within maxDistance; a ray that starts inside the bounds hits them at distance 0.
		static bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in StandInEngine.SceneObjects())
			{
				if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col == null || col.m_Destroyed || !col.enabled) continue;
					// Every shape is tested by its axis-aligned world box, so a ray can hit the
					// corners around a sphere or capsule, or the padding around a rotated box,
					// where Unity's test against the real shape misses.
					Bounds b = col.bounds;
					float distance;
					if (!b.IntersectRay(ray, out distance)) continue;
					// Unity does not detect a collider the ray starts inside, but this stub hits
					// it at distance 0.
					if (distance < 0f) distance = 0f;
					if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
					found = true;
					hitInfo.collider = col;
					hitInfo.distance = distance;
					hitInfo.point = ray.GetPoint(distance);
					hitInfo.normal = FaceNormal(b, ray, distance);
				}
			}
			return found;
		}

		// The outward normal of the face of the box the ray enters by.
		static Vector3 FaceNormal(Bounds b, Ray ray, float distance)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			if (distance <= 0f && b.Contains(o)) return -d;
			int axis = -1;
			float entry = float.NegativeInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f) continue;
				float t = ((d[i] > 0f ? lo[i] : hi[i]) - o[i]) / d[i];
				if (t > entry) { entry = t; axis = i; }
			}
			Vector3 n = Vector3.zero;
			if (axis >= 0) n[axis] = d[axis] > 0f ? -1f : 1f;
			return n;
		}
	}
}
