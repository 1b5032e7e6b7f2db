// Stand-in for Unity's physics types (Unity cannot run here): box colliders that only overlap
// (no forces), a wheel collider that reports the slip the host gives it, and Physics.Raycast.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The box of size around the object's position plus center (rotation ignored, scale applied).
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			Vector3 middle = transform.position + Vector3.Scale(center, transform.lossyScale);
			min = middle - half;
			max = middle + half;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		// Set by the host: there is no tyre physics here.
		public float sidewaysSlip;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { sidewaysSlip = sidewaysSlip };
			return true;
		}
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider otherCollider;
	}

	public class Collision
	{
		public readonly Collider collider;
		public readonly ContactPoint[] contacts;

		public Collision(Collider other, Vector3 point)
		{
			collider = other;
			contacts = new[] { new ContactPoint { point = point, otherCollider = other } };
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationZ = 64,
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool freezeRotation;
	}

	public static class Physics
	{
		// The nearest non-trigger box that the ray enters within maxDistance; boxes that hold the
		// origin are skipped, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (Collider c in Engine.Colliders()) {
				if (c.isTrigger) {
					continue;
				}
				c.Bounds(out Vector3 min, out Vector3 max);
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++) {
					inside &= origin[axis] > min[axis] && origin[axis] < max[axis];
					if (Math.Abs(d[axis]) < 1e-7f) {
						if (origin[axis] < min[axis] || origin[axis] > max[axis]) {
							exit = -1;
						}
					} else {
						float t1 = (min[axis] - origin[axis]) / d[axis], t2 = (max[axis] - origin[axis]) / d[axis];
						enter = Math.Max(enter, Math.Min(t1, t2));
						exit = Math.Min(exit, Math.Max(t1, t2));
					}
				}
				if (!inside && enter <= exit && enter <= maxDistance && (!found || enter < hitInfo.distance)) {
					hitInfo = new RaycastHit { point = origin + d * enter, distance = enter, collider = c };
					found = true;
				}
			}
			return found;
		}
	}
}
