// Stand-in for the game engine (UnityEngine): box colliders, Raycast, OnTriggerEnter and a simple Rigidbody step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The world-space box around the collider, or false when it has none.</summary>
		internal virtual bool Bounds(out Vector3 min, out Vector3 max)
		{
			// Only BoxCollider supplies a box in this stub, so other collider types are never hit
			// by Raycast or overlapped, unlike Unity's sphere, capsule and mesh colliders.
			min = max = Vector3.zero;
			return false;
		}

		/// <summary>Enabled, on an active scene object.</summary>
		internal bool Live
		{
			get { return enabled && !m_Destroyed && !m_GameObject.m_Prefab && !m_GameObject.m_Destroyed && m_GameObject.activeInHierarchy; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 c = t.TransformPoint(center);
			Vector3 ax = t.TransformVector(new Vector3(size.x * 0.5f, 0f, 0f));
			Vector3 ay = t.TransformVector(new Vector3(0f, size.y * 0.5f, 0f));
			Vector3 az = t.TransformVector(new Vector3(0f, 0f, size.z * 0.5f));
			// Raycasts and overlaps test this axis-aligned box around the collider, which can be
			// larger than the collider once it is rotated; Unity tests the oriented box.
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = c - e;
			max = c + e;
			return true;
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static readonly HashSet<(int, int)> s_Overlaps = new HashSet<(int, int)>();

		/// <summary>The nearest enabled box (axis-aligned world bounds) on the mask's layers; a ray starting inside a box ignores it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool hit = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Bounds(out Vector3 min, out Vector3 max))
					continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
					|| !Slab(origin.z, d.z, min.z, max.z, ref near, ref far) || near < 0f || near > best)
					continue;
				best = near;
				hit = true;
				hitInfo.distance = near;
				hitInfo.point = origin + d * near;
				hitInfo.collider = c;
			}
			return hit;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-8f)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Player.s_All)
				if (!go.m_Prefab && !go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Collider && ((Collider)c).Live)
							list.Add((Collider)c);
			return list;
		}

		/// <summary>Moves rigidbodies, then sends OnTriggerEnter for pairs of boxes that started to overlap (one a trigger).</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in Player.s_All.ToArray())
				if (!go.m_Prefab && !go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Rigidbody)
							((Rigidbody)c).Move(dt);

			var boxes = new List<(Collider c, Vector3 min, Vector3 max)>();
			foreach (Collider c in Colliders())
				if (c.Bounds(out Vector3 min, out Vector3 max))
					boxes.Add((c, min, max));
			var now = new HashSet<(int, int)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i];
					var b = boxes[j];
					// No Rigidbody is needed for a trigger pair here, unlike Unity, and only
					// OnTriggerEnter is ever sent, never OnTriggerStay or OnTriggerExit.
					if (ReferenceEquals(a.c.gameObject, b.c.gameObject) || !(a.c.isTrigger || b.c.isTrigger)
						|| a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z)
						continue;
					var key = (Math.Min(a.c.m_InstanceID, b.c.m_InstanceID), Math.Max(a.c.m_InstanceID, b.c.m_InstanceID));
					now.Add(key);
					if (!s_Overlaps.Contains(key))
						entered.Add((a.c, b.c));
				}
			s_Overlaps.Clear();
			s_Overlaps.UnionWith(now);
			foreach ((Collider a, Collider b) in entered)
			{
				if (a.Live && b.Live)
					Player.Send(a.gameObject, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver);
				if (a.Live && b.Live)
					Player.Send(b.gameObject, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		[NonSerialized] public Vector3 velocity;
		[NonSerialized] public Vector3 angularVelocity;  // radians per second
		[NonSerialized] Vector3 m_Force, m_Torque;

		/// <summary>A continuous force, applied over the next physics step.</summary>
		public void AddForce(Vector3 force) { m_Force += force; }
		public void AddTorque(float x, float y, float z) { m_Torque += new Vector3(x, y, z); }

		internal void Move(float dt)
		{
			Vector3 force = m_Force, torque = m_Torque;
			m_Force = m_Torque = Vector3.zero;
			if (isKinematic)
				return;
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			// Torque is divided by mass, not by an inertia tensor, and there is no drag or
			// collision response, so bodies pass through colliders.
			angularVelocity += torque / mass * dt;
			Transform t = transform;
			t.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0f)
				t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * t.rotation;
		}
	}
}
