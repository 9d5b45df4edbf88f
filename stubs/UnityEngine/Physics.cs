// Stand-in for the Unity engine's physics (not a physics engine): axis-aligned boxes, rays, and bodies that move by their velocity.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;

		internal abstract Vector3 Corner(float side);

		internal bool Moving => rigidbody != null && !rigidbody.isKinematic;

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Vector3 min = Corner(-1), max = Corner(1);
			return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 min = Corner(-1), max = Corner(1), otherMin = other.Corner(-1), otherMax = other.Corner(1);
			for (int i = 0; i < 3; i++)
				if (min[i] >= otherMax[i] || otherMin[i] >= max[i])
					return false;
			return true;
		}

		// distance along the ray at which it enters the box, or -1
		internal float Enter(Vector3 origin, Vector3 direction)
		{
			Vector3 min = Corner(-1), max = Corner(1);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (direction[i] == 0)
				{
					if (origin[i] < min[i] || origin[i] > max[i])
						return -1;
					continue;
				}
				float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Corner(float side)
		{
			Vector3 scale = transform.localScale;
			// Boxes stay axis-aligned here, ignore the transform's rotation and parents' scale,
			// and add center unscaled, while Unity rotates and scales the whole box with its
			// transform.
			return transform.position + center + new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * (side / 2);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddRelativeForce(Vector3 force)
		{
			velocity += transform.rotation * force * Time.deltaTime;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) => layerName == "Ignore Raycast" ? 2 : -1;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.Colliders())
			{
				float distance = c.Enter(origin, direction);
				if (c.gameObject.layer != 2 && distance >= 0 && distance < maxDistance)
				{
					maxDistance = distance;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects)
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (!go.active || body == null || body.isKinematic)
					continue;
				if (body.useGravity)
					body.velocity += new Vector3(0, -9.81f, 0) * dt;
				// Bodies move through each other, because no contact stops them or pushes them
				// apart, unlike Unity, which resolves collisions between solid bodies.
				go.transform.position += body.velocity * dt;
			}
			Engine.Contacts();
		}
	}
}
