// Stand-in for Unity's physics (UnityEngine): colliders as axis-aligned boxes, raycasts, rigidbody
// motion under gravity and forces, trigger and collision messages with a plain push-out, and the
// CharacterController. No real physics engine; plain code written for this game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Physics.Step integrates every live Rigidbody first and then tests each pair of enabled
	/// colliders once. Pairs with neither a rigidbody nor a CharacterController are skipped.
	/// Movable bodies are pushed apart along the overlap's shortest axis, and messages come from
	/// comparing this step's touching pairs with the previous step's. CharacterController.Move,
	/// Raycast and Step all read the same list from Solid and the same box test in Overlap. A pair
	/// that was touching gets its Exit message only while both colliders still exist.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; }
				return null;
			}
		}
		internal virtual Vector3 LocalHalf { get { return new Vector3(0.5f, 0.5f, 0.5f); } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		/// <summary>The box around the transform's position, scaled by lossyScale; rotation is ignored.</summary>
		internal void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale, h = Vector3.Scale(LocalHalf, s);
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			Vector3 c = transform.position + Vector3.Scale(LocalCenter, s);
			min = c - h;
			max = c + h;
		}
	}
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;
		internal override Vector3 LocalHalf { get { return size / 2; } }
		internal override Vector3 LocalCenter { get { return center; } }
	}
	/// <summary>
	/// The sphere is handled as a cube of side twice the radius, so it collides and is hit by rays
	/// at its corners, unlike Unity's round SphereCollider.
	/// </summary>
	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Vector3 LocalHalf { get { return new Vector3(radius, radius, radius); } }
	}
	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2;
		internal override Vector3 LocalHalf { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
	}
	/// <summary>
	/// No mesh is read here: the collider inherits the default half extent of 0.5 and acts as a
	/// unit box scaled by the transform, unlike Unity, which uses the mesh's shape.
	/// </summary>
	public class MeshCollider : Collider { }

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2;
		public float stepOffset = 0.3f;
		[NonSerialized] public CollisionFlags collisionFlags;
		internal override Vector3 LocalHalf { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

		/// <summary>Moves, is pushed out of solid colliders, and reports what it touched.</summary>
		public CollisionFlags Move(Vector3 motion) {
			// The whole motion is applied at once and overlaps are pushed out only afterwards.
			// Unlike Unity's swept Move, a long motion can jump past a thin collider, and a step
			// up to stepOffset is never climbed.
			transform.position += motion;
			collisionFlags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			foreach (Collider other in Physics.Solid()) {
				if (other.gameObject == gameObject || other.isTrigger || Physics.Ignored(this, other)) continue;
				if (!Physics.Overlap(this, other, out Vector3 push, out Vector3 point)) continue;
				transform.position += push;
				Vector3 n = push.normalized;
				collisionFlags |= n.y > 0.5f ? CollisionFlags.Below : n.y < -0.5f ? CollisionFlags.Above : CollisionFlags.Sides;
				hits.Add(new ControllerColliderHit { collider = other, point = point, normal = n, moveDirection = motion.normalized });
			}
			foreach (ControllerColliderHit hit in hits) gameObject.SendMessage("OnControllerColliderHit", hit);
			return collisionFlags;
		}
	}

	public class ControllerColliderHit {
		public Collider collider;
		public Vector3 point, normal, moveDirection;
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
	[Flags] public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		[NonSerialized] Vector3 deltaV, deltaW;

		public bool freezeRotation {
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { deltaV += Change(force, mode); }
		public void AddTorque(Vector3 torque) { deltaW += Change(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		/// <summary>A push away from the point, fading to nothing at the radius.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius) {
			Vector3 d = transform.position - position;
			float m = d.magnitude;
			if (m > radius) return;
			AddForce((m < 1e-4f ? Vector3.up : d / m) * force * (1 - m / radius));
		}
		Vector3 Change(Vector3 v, ForceMode mode) {
			switch (mode) {
			case ForceMode.Impulse: return v / mass;
			case ForceMode.VelocityChange: return v;
			case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
			default: return v / mass * Time.fixedDeltaTime;
			}
		}

		/// <summary>
		/// No drag is applied to either velocity. Unity's Rigidbody damps spin with a default
		/// angularDrag of 0.05, so here a spinning body keeps turning.
		/// </summary>
		internal void Integrate(float dt) {
			if (isKinematic) { deltaV = deltaW = Vector3.zero; return; }
			velocity += deltaV + (useGravity ? Physics.gravity * dt : Vector3.zero);
			angularVelocity += deltaW;
			deltaV = deltaW = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (((int)constraints & (2 << i)) != 0) { Vector3 v = velocity; v[i] = 0; velocity = v; }
				if (((int)constraints & (16 << i)) != 0) { Vector3 w = angularVelocity; w[i] = 0; angularVelocity = w; }
			}
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 1e-12f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct JointSpring {
		public float spring, damper, targetPosition;
	}
	/// <summary>
	/// The joint only stores its connected body and spring. Nothing in Step pulls the two bodies
	/// together, unlike Unity's HingeJoint, which constrains and drives them.
	/// </summary>
	public class HingeJoint : Component {
		public Rigidbody connectedBody;
		public JointSpring spring;
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
		public Collider otherCollider;
	}
	public class Collision {
		public ContactPoint[] contacts;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void Clear() { ignored.Clear(); touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }
		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)); }

		internal static List<Collider> Solid() {
			return Host.Live<Collider>().FindAll(c => c.enabled);
		}

		/// <summary>Whether two boxes overlap; push is the shortest way to move a out of b.</summary>
		internal static bool Overlap(Collider a, Collider b, out Vector3 push, out Vector3 point) {
			a.Bounds(out Vector3 amin, out Vector3 amax);
			b.Bounds(out Vector3 bmin, out Vector3 bmax);
			push = point = Vector3.zero;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float lo = Math.Max(amin[i], bmin[i]), hi = Math.Min(amax[i], bmax[i]);
				if (hi - lo <= 1e-6f) return false;
				point[i] = (lo + hi) / 2;
				float up = bmax[i] - amin[i], down = amax[i] - bmin[i];
				if (Math.Min(up, down) < best) {
					best = Math.Min(up, down);
					push = Vector3.zero;
					Vector3 p = push;
					p[i] = up < down ? up : -down;
					push = p;
				}
			}
			return true;
		}

		internal static void Step(float dt) {
			foreach (Rigidbody body in Host.Live<Rigidbody>()) body.Integrate(dt);
			List<Collider> all = Solid();
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || Ignored(a, b)) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					if (!ra && !rb && !(a is CharacterController) && !(b is CharacterController)) continue;
					if (!Overlap(a, b, out Vector3 push, out Vector3 point)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now[(a, b)] = trigger;
					string stage = touching.ContainsKey((a, b)) ? "Stay" : "Enter";
					if (trigger) {
						a.gameObject.SendMessage("OnTrigger" + stage, b);
						b.gameObject.SendMessage("OnTrigger" + stage, a);
						continue;
					}
					bool ma = ra && !ra.isKinematic, mb = rb && !rb.isKinematic;
					float share = ma && mb ? 0.5f : 1;
					Vector3 axis = push.normalized;
					Vector3[] points = Points(a, b, axis, point);
					if (ma) Shift(ra, push * share);
					if (mb) Shift(rb, -push * share);
					a.gameObject.SendMessage("OnCollision" + stage, Contact(b, axis, points));
					b.gameObject.SendMessage("OnCollision" + stage, Contact(a, -axis, points));
				}
			foreach (var pair in touching)
				if (!now.ContainsKey(pair.Key) && pair.Key.Item1 && pair.Key.Item2) {
					string message = pair.Value ? "OnTriggerExit" : "OnCollisionExit";
					pair.Key.Item1.gameObject.SendMessage(message, pair.Value ? pair.Key.Item2 : (object)Contact(pair.Key.Item2, Vector3.zero, Vector3.zero));
					pair.Key.Item2.gameObject.SendMessage(message, pair.Value ? pair.Key.Item1 : (object)Contact(pair.Key.Item1, Vector3.zero, Vector3.zero));
				}
			touching = now;
		}

		/// <summary>Moves a body out along the push; only the part of its velocity into the other is cancelled.</summary>
		static void Shift(Rigidbody body, Vector3 push) {
			body.transform.position += push;
			Vector3 away = push.normalized;
			float into = Vector3.Dot(body.velocity, away);
			if (into < 0) body.velocity -= away * into;
		}

		/// <summary>For two BoxColliders touching across a face, the four corners of their overlap's face across the push axis; one point otherwise.</summary>
		static Vector3[] Points(Collider a, Collider b, Vector3 axis, Vector3 point) {
			if (!(a is BoxCollider) || !(b is BoxCollider)) return new[] { point };
			a.Bounds(out Vector3 amin, out Vector3 amax);
			b.Bounds(out Vector3 bmin, out Vector3 bmax);
			int across = axis.x != 0 ? 0 : axis.y != 0 ? 1 : 2;
			Vector3[] corners = new Vector3[4];
			for (int c = 0; c < 4; c++) {
				Vector3 p = point;
				for (int i = 0, bit = 0; i < 3; i++)
					if (i != across) p[i] = (c >> bit++ & 1) == 0 ? Math.Max(amin[i], bmin[i]) : Math.Min(amax[i], bmax[i]);
				corners[c] = p;
			}
			return corners;
		}

		static Collision Contact(Collider other, Vector3 normal, params Vector3[] points) {
			ContactPoint[] contacts = Array.ConvertAll(points, p => new ContactPoint { point = p, normal = normal, otherCollider = other });
			return new Collision { collider = other, contacts = contacts };
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			return Raycast(origin, direction, out RaycastHit _, distance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}
		/// <summary>The nearest enabled collider whose box the ray enters within the distance; a ray that starts inside a box does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Solid()) {
				int layer = c.gameObject.layer;
				// Colliders on layer 2 are skipped even when the mask includes that layer. In
				// Unity only DefaultRaycastLayers leaves that layer out.
				if (layer == 2 || (layerMask & (1 << layer)) == 0) continue;
				c.Bounds(out Vector3 min, out Vector3 max);
				float enter = float.MinValue, exit = float.MaxValue;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (Math.Abs(d[i]) < 1e-9f) { miss = origin[i] <= min[i] || origin[i] >= max[i]; continue; }
					float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > enter) { enter = t1; axis = i; }
					exit = Math.Min(exit, t2);
				}
				if (miss || axis < 0 || enter <= 0 || enter > exit || enter > best) continue;
				best = enter;
				found = true;
				Vector3 n = Vector3.zero;
				n[axis] = d[axis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { point = origin + d * enter, normal = n, distance = enter, collider = c };
			}
			return found;
		}
	}
}
