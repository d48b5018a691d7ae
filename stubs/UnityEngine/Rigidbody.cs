// Stand-in for the engine's Rigidbody: velocity and spin under gravity and forces, moved each fixed
// step, stopping at and sliding along the non-trigger colliders it meets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		const float AngularDrag = 0.05f;

		const float MaxAngularVelocity = 7f;

		const float Friction = 0.6f;

		public Vector3 velocity;

		/// <summary>Radians a second about each axis.</summary>
		public Vector3 angularVelocity;

		public float mass = 1f;

		public bool useGravity = true;

		public bool isKinematic;

		public CollisionDetectionMode collisionDetectionMode;

		Vector3 force;

		Vector3 torque;

		/// <summary>A force, applied over the next fixed step.</summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
			{
				this.force += force;
			}
		}

		public void AddTorque(Vector3 torque)
		{
			if (!isKinematic)
			{
				this.torque += torque;
			}
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
			AddTorque(Vector3.Cross(position - Centre, force));
		}

		/// <summary>A force away from the explosion, falling off linearly to nothing at its radius (a radius of 0 reaches everywhere).</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = Centre - explosionPosition;
			float distance = away.magnitude;
			if (explosionRadius > 0f && distance >= explosionRadius)
			{
				return;
			}
			float share = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce((distance > 0f ? away / distance : Vector3.up) * explosionForce * share);
		}

		Vector3 Centre
		{
			get
			{
				List<Collider> own = Colliders();
				return own.Count == 0 ? transform.position : Physics.Union(own).center;
			}
		}

		/// <summary>The live non-trigger colliders that move with this body.</summary>
		internal List<Collider> Colliders()
		{
			List<Collider> own = new List<Collider>();
			foreach (Collider c in GetComponentsInChildren<Collider>())
			{
				if (c.Live && !c.isTrigger && c.attachedRigidbody == this)
				{
					own.Add(c);
				}
			}
			return own;
		}

		/// <summary>One fixed step: forces and gravity change the velocities, then the body moves and turns.</summary>
		internal void Step(float dt, List<Physics.Contact> contacts)
		{
			if (isKinematic)
			{
				force = torque = Vector3.zero;
				return;
			}
			if (useGravity)
			{
				velocity += Physics.gravity * dt;
			}
			velocity += force / mass * dt;
			angularVelocity += torque / mass * dt;
			force = torque = Vector3.zero;
			angularVelocity *= Math.Max(0f, 1f - AngularDrag * dt);
			angularVelocity = Vector3.ClampMagnitude(angularVelocity, MaxAngularVelocity);
			List<Collider> own = Colliders();
			if (own.Count == 0)
			{
				transform.position += velocity * dt;
			}
			else
			{
				Bounds box = Physics.Union(own);
				Vector3 e = box.extents;
				float r = Math.Max(e.x, e.z);
				int first = contacts.Count;
				Vector3 end = Physics.Slide(own[0], this, box.center, e, Math.Max(0f, e.y - r), r, velocity * dt, contacts);
				transform.position += end - box.center;
				for (int i = first; i < contacts.Count; i++)
				{
					Vector3 n = contacts[i].normal;
					float into = Vector3.Dot(velocity, n);
					if (into < 0f)
					{
						velocity -= n * into;
					}
					if (n.y > 0.5f)
					{
						Vector3 along = velocity - n * Vector3.Dot(velocity, n);
						float slow = Friction * Physics.gravity.magnitude * dt;
						velocity -= along.magnitude > slow ? along.normalized * slow : along;
					}
				}
			}
			float turn = angularVelocity.magnitude;
			if (turn > 0f)
			{
				transform.rotation = Quaternion.AngleAxis(turn * dt * Mathf.Rad2Deg, angularVelocity / turn) * transform.rotation;
			}
		}
	}

	public enum CollisionDetectionMode
	{
		Discrete = 0,
		ContinuousDynamic = 2
	}
}
