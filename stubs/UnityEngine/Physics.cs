// Stand-in for Unity 4's physics: box colliders as axis-aligned boxes at their object's position,
// raycasts against them, and rigidbodies and joints as plain fields (nothing is simulated). The
// host (Host.cs) sends the trigger and collision messages.
using System;

namespace UnityEngine {
	public enum CollisionDetectionMode { Discrete, Continuous }

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(BoxCollider other) {
			for (int a = 0; a < 3; a++)
				if (min[a] >= other.max[a] || other.min[a] >= max[a]) return false;
			return true;
		}

		/// <summary>The distance along the ray to this box; a ray that starts inside it does not hit.</summary>
		internal bool Hit(Vector3 origin, Vector3 direction, out float distance) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			bool inside = true;
			for (int a = 0; a < 3; a++) {
				inside &= origin[a] > min[a] && origin[a] < max[a];
				if (direction[a] == 0) {
					if (origin[a] < min[a] || origin[a] > max[a]) { distance = 0; return false; }
					continue;
				}
				float t1 = (min[a] - origin[a]) / direction[a], t2 = (max[a] - origin[a]) / direction[a];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return !inside && near >= 0 && near <= far;
		}
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1;
		public Vector3 velocity;
		public CollisionDetectionMode collisionDetectionMode;
	}

	public class FixedJoint : Component {
		public Rigidbody connectedBody;
	}

	public class Collision {
		public Transform transform;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest hit among enabled colliders of active objects, skipping layer 2 (Ignore Raycast).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			foreach (BoxCollider box in Host.Colliders()) {
				float distance;
				if (box.gameObject.layer != 2 && box.Hit(origin, direction.normalized, out distance) && distance <= maxDistance
					&& (hitInfo.collider == null || distance < hitInfo.distance)) {
					hitInfo.collider = box;
					hitInfo.distance = distance;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
