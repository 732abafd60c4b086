// Plain stand-in for Unity's Rigidbody, written for this project (not Unity's code).
// Forces change the velocity at once; Physics.Simulate moves the transform by it each fixed step.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		const float AngularDrag = 0.05f, MaxAngularVelocity = 7f;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float drag;
		public float mass = 1f;
		public RigidbodyConstraints constraints;

		public bool freezeRotation {
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set {
				if (value) constraints |= RigidbodyConstraints.FreezeRotation;
				else constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		static Vector3 ChangeM (Vector3 amount, ForceMode mode, float mass)
		{
			switch (mode) {
			case ForceMode.Force: return amount * (Time.fixedDeltaTime / mass);
			case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
			case ForceMode.Impulse: return amount / mass;
			default: return amount;
			}
		}

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Unlike Unity, which applies forces at the next physics step, the velocity changes at
			// once, so reading velocity right after AddForce already shows the change.
			if (!isKinematic)
				velocity = velocity + ChangeM(force, mode, mass);
		}

		/// <summary>
		/// Unlike Unity, which turns torque into spin through the inertia tensor, this divides by
		/// mass only.
		/// </summary>
		public void AddTorque (Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic)
				angularVelocity = angularVelocity + ChangeM(torque, mode, mass);
		}

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 from = new Vector3(explosionPosition.x, explosionPosition.y - upwardsModifier, explosionPosition.z);
			Vector3 away = transform.position - from;
			float dist = away.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = dist > 0f ? away / dist : new Vector3(0f, 1f, 0f);
			AddForce(dir * (explosionForce * falloff), mode);
		}

		static Vector3 FreezeM (Vector3 v, RigidbodyConstraints c, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
		{
			return new Vector3((c & x) != 0 ? 0f : v.x, (c & y) != 0 ? 0f : v.y, (c & z) != 0 ? 0f : v.z);
		}

		// One fixed step of Physics.Simulate.
		internal void StepM (float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity = velocity + Physics.gravity * dt;
			if (drag > 0f)
				velocity = velocity * Math.Max(0f, 1f - drag * dt);
			velocity = FreezeM(velocity, constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			angularVelocity = FreezeM(angularVelocity, constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			angularVelocity = angularVelocity * Math.Max(0f, 1f - AngularDrag * dt);
			float spin = angularVelocity.magnitude;
			if (spin > MaxAngularVelocity)
				angularVelocity = angularVelocity * (MaxAngularVelocity / spin);
			if (velocity != Vector3.zero)
				transform.position = transform.position + velocity * dt;
			if (angularVelocity != Vector3.zero)
				transform.Rotate(angularVelocity * (57.29578f * dt), Space.World);
		}
	}
}
