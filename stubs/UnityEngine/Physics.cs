// Stand-in for the Unity engine (UnityEngine): cameras and a plain physics (rigidbodies, axis-aligned
// box colliders, gravity, resting on solid tops with friction, side hits, triggers and raycasts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Simulates a simple Unity-like camera projection and physics step: Step integrates each live
	/// rigidbody's velocity, tests its box against all enabled colliders, lands it on surfaces
	/// below, stops it on side hits and sends enter messages.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				return Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		Vector3 Half(float z)
		{
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;
			return new Vector3(h * aspect, h, z);
		}

		// z is the distance along the view.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 half = Half(p.z);
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * half.x, (p.y / Screen.height * 2 - 1) * half.y, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector3 half = Half(local.z);
			return new Vector3((local.x / half.x + 1) / 2 * Screen.width, (local.y / half.y + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, origin - transform.position);
		}
	}

	/// <summary>
	/// Only two modes exist here; Unity also has Acceleration and VelocityChange.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public float friction = 1;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyConstraints constraints;
		internal bool grounded;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * (mode == ForceMode.Force ? Engine.FrameTime : 1) / mass; }
		/// <summary>
		/// Angular velocity is stored but Step never rotates the body, unlike Unity.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity = angularVelocity + torque * Engine.FrameTime / mass; }
		/// <summary>
		/// The move is immediate here; Unity applies it during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Bounds Bounds(Vector3 offset) { return new Bounds(); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds Bounds(Vector3 offset)
		{
			// Rotated boxes become the enclosing axis-aligned box, so they collide larger than
			// Unity's oriented boxes.
			Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(s.x, 0, 0), ay = r * new Vector3(0, s.y, 0), az = r * new Vector3(0, 0, s.z);
			Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds { center = transform.TransformPoint(center) + offset, extents = ext };
		}
	}

	internal struct Bounds
	{
		public Vector3 center, extents;
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Overlaps(Bounds b) { return Math.Abs(center.x - b.center.x) < extents.x + b.extents.x && Math.Abs(center.y - b.center.y) < extents.y + b.extents.y && Math.Abs(center.z - b.center.z) < extents.z + b.extents.z; }
		public bool Contains(Vector3 p) { return Math.Abs(p.x - center.x) <= extents.x && Math.Abs(p.y - center.y) <= extents.y && Math.Abs(p.z - center.z) <= extents.z; }

		// Distance along the ray to the box, or -1.
		public float Hit(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
				float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1e-9) { if (o < lo || o > hi) return -1; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Gravity is a float along y here, unlike Unity's Vector3 Physics.gravity.
		/// </summary>
		public static float gravity = -9.81f;
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders()
		{
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Cast(new Ray(origin, direction), out hit, distance, true);
		}

		internal static bool Cast(Ray ray, out RaycastHit hit, float distance, bool skipInside)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.Bounds(Vector3.zero);
				if (skipInside && b.Contains(ray.origin)) continue;
				float t = b.Hit(ray);
				if (t >= 0 && t <= best) { best = t; hit = new RaycastHit { collider = c }; }
			}
			return hit.collider != null;
		}

		static bool Frozen(Rigidbody r, RigidbodyConstraints axis) { return (r.constraints & axis) != 0; }

		internal static void Step(float dt)
		{
			var colliders = Colliders();
			foreach (Rigidbody body in Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
			{
				Collider own = body.collider;
				if (!body.useGravity && body.velocity == Vector3.zero) continue;
				Vector3 v = body.velocity;
				if (body.useGravity) v.y += gravity * dt;
				v = v * Mathf.Max(0, 1 - body.drag * dt);
				if (Frozen(body, RigidbodyConstraints.FreezePositionX)) v.x = 0;
				if (Frozen(body, RigidbodyConstraints.FreezePositionY)) v.y = 0;
				if (Frozen(body, RigidbodyConstraints.FreezePositionZ)) v.z = 0;
				Vector3 move = v * dt;
				body.grounded = false;
				if (own != null && own.enabled)
				{
					Bounds from = own.Bounds(Vector3.zero);
					foreach (Collider other in colliders)
					{
						if (other == own || other.transform.root == body.transform.root) continue;
						Bounds to = own.Bounds(move), ob = other.Bounds(Vector3.zero);
						var key = (own, other);
						if (!to.Overlaps(ob)) { contacts.Remove(key); continue; }
						if (own.isTrigger || other.isTrigger)
						{
							// Only enter messages are sent; Unity also sends OnTriggerStay and
							// OnTriggerExit, and their collision counterparts.
							if (contacts.Add(key))
							{
								Engine.SendAll(body.gameObject, "OnTriggerEnter", other);
								Engine.SendAll(other.gameObject, "OnTriggerEnter", own);
							}
						}
						else if (from.min.y >= ob.max.y - 0.05f && v.y <= 0)
						{
							move.y = ob.max.y - from.min.y;
							v.y = 0;
							body.grounded = true;
						}
						else if (contacts.Add(key))
						{
							move.x = move.z = 0;
							v.x = v.z = 0;
							var hitOther = new Collision { collider = other };
							var hitBody = new Collision { collider = own };
							Engine.SendAll(body.gameObject, "OnCollisionEnter", hitOther);
							Engine.SendAll(other.gameObject, "OnCollisionEnter", hitBody);
						}
					}
				}
				if (body.grounded)
				{
					Vector3 flat = new Vector3(v.x, 0, v.z);
					float speed = flat.magnitude, slow = body.friction * -gravity * dt;
					flat = speed <= slow ? Vector3.zero : flat * ((speed - slow) / speed);
					v.x = flat.x;
					v.z = flat.z;
				}
				body.velocity = v;
				body.transform.position = body.transform.position + move;
			}
		}
	}
}
