// Stand-in for the game engine's physics: plain rigid bodies that take forces, gravity and drag
// each 0.02 s step and rest on the ground plane y = 0, a body on wheels upright. There is no
// collision detection; contacts come from the start's "touch" command.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Impulse,
		VelocityChange
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public static class Physics
	{
		static readonly HashSet<string> ignoredLayers = new HashSet<string>();

		/// <summary>
		/// The pairs are only recorded: with no collision detection in this stub they change
		/// nothing, unlike Unity, where bodies on the two layers then pass through each other.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			string pair = System.Math.Min(layer1, layer2) + "/" + System.Math.Max(layer1, layer2);
			if (ignore)
			{
				ignoredLayers.Add(pair);
			}
			else
			{
				ignoredLayers.Remove(pair);
			}
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null)
				{
					body.Step(dt);
				}
			}
		}
	}

	public class Rigidbody : Component
	{
		const float MaxAngularVelocity = 7f;
		const float LevelingSpeed = 180f;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		Vector3 acceleration;
		Vector3 angularAcceleration;
		internal bool grounded;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
			case ForceMode.Force:
				acceleration += force / mass;
				break;
			case ForceMode.Impulse:
				velocity += force / mass;
				break;
			case ForceMode.VelocityChange:
				velocity += force;
				break;
			}
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			// Torque is divided by mass alone, unlike Unity, which turns torque into spin through
			// the body's inertia tensor.
			if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange)
			{
				angularVelocity += mode == ForceMode.Impulse ? torque / mass : torque;
			}
			else
			{
				angularAcceleration += mode == ForceMode.Force ? torque / mass : torque;
			}
		}

		/// <summary>
		/// The push falls off linearly to nothing at radius; the upwards modifier moves the
		/// apparent centre down, so bodies are thrown upwards.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(explosionPosition, transform.position);
			if (explosionRadius > 0f && distance > explosionRadius)
			{
				return;
			}
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			Vector3 centre = explosionPosition - Vector3.up * upwardsModifier;
			AddForce((transform.position - centre).normalized * explosionForce * falloff);
		}

		internal void Step(float dt)
		{
			if (isKinematic)
			{
				acceleration = angularAcceleration = Vector3.zero;
				return;
			}
			foreach (Component c in gameObject.components)
			{
				ConstantForce push = c as ConstantForce;
				if (push != null && push.enabled && !push.isDestroyed)
				{
					acceleration += (push.force + transform.rotation * push.relativeForce) / mass;
				}
			}
			if (useGravity)
			{
				acceleration += new Vector3(0f, -9.81f, 0f);
			}
			velocity = (velocity + acceleration * dt) * Mathf.Clamp01(1f - drag * dt);
			velocity = Freeze(velocity, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			Vector3 position = transform.position + velocity * dt;
			grounded = position.y <= 0f;
			if (grounded)
			{
				position.y = 0f;
				velocity.y = Mathf.Max(velocity.y, 0f);
			}
			transform.position = position;

			bool turned = angularAcceleration != Vector3.zero;
			angularVelocity = (angularVelocity + angularAcceleration * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			if (angularVelocity.magnitude > MaxAngularVelocity)
			{
				angularVelocity = angularVelocity.normalized * MaxAngularVelocity;
			}
			angularVelocity = Freeze(angularVelocity, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			if (grounded && GetComponentInChildren<WheelCollider>() != null)
			{
				// A body on wheels stays on them: the ground stops its spin, and once nothing turns
				// it, it comes back down level with its heading kept.
				angularVelocity = Vector3.zero;
				if (!turned)
				{
					Level(dt);
				}
			}
			float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (turn > 0f)
			{
				transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
			}
			acceleration = angularAcceleration = Vector3.zero;
		}

		void Level(float dt)
		{
			Vector3 up = transform.rotation * Vector3.up;
			float angle = (float)System.Math.Acos(Mathf.Clamp(up.y, -1f, 1f)) * Mathf.Rad2Deg;
			if (angle > 0f)
			{
				Vector3 axis = Vector3.Cross(up, Vector3.up);
				axis = axis.sqrMagnitude > 1e-8f ? axis : transform.rotation * Vector3.right;
				transform.rotation = Quaternion.AngleAxis(System.Math.Min(angle, LevelingSpeed * dt), axis) * transform.rotation;
			}
		}

		Vector3 Freeze(Vector3 v, RigidbodyConstraints onX, RigidbodyConstraints onY, RigidbodyConstraints onZ)
		{
			return new Vector3((constraints & onX) != 0 ? 0f : v.x, (constraints & onY) != 0 ? 0f : v.y, (constraints & onZ) != 0 ? 0f : v.z);
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 relativeForce;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>
		/// The Rigidbody on this object or the nearest one above it.
		/// </summary>
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		/// <summary>
		/// True while the wheel's body rests on the ground.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			// Unlike Unity, no ray is cast from the wheel and no suspension is modelled: every
			// wheel of a grounded body reports a hit straight below it at y = 0, however high the
			// wheel sits.
			hit = new WheelHit();
			Rigidbody body = attachedRigidbody;
			if (body == null || !body.grounded)
			{
				return false;
			}
			hit.point = new Vector3(transform.position.x, 0f, transform.position.z);
			return true;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class CharacterJoint : Component
	{
		/// <summary>
		/// Both limits default to zero and nothing here reads them, so this joint neither holds nor
		/// breaks; in Unity a joint's break limits default to infinity.
		/// </summary>
		public float breakForce;
		public float breakTorque;
	}
}
