// Stand-in for the engine's CharacterController: an upright capsule that moves by sweeping and
// sliding along the non-trigger colliders it meets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class CharacterController : Collider
	{
		public float radius = 0.5f;

		public float height = 2f;

		public Vector3 center = Vector3.zero;

		CollisionFlags flags;

		float fallSpeed;

		public CollisionFlags collisionFlags
		{
			get { return flags; }
		}

		/// <summary>The bottom touched something during the last move.</summary>
		public bool isGrounded
		{
			get { return (flags & CollisionFlags.Below) != 0; }
		}

		float Radius
		{
			get { return radius * MaxAbs(transform.lossyScale.x, transform.lossyScale.z); }
		}

		float Half
		{
			get { return Math.Max(0f, height * Math.Abs(transform.lossyScale.y) * 0.5f - Radius); }
		}

		Vector3 Offset
		{
			get { return Vector3.Scale(transform.lossyScale, center); }
		}

		internal override Shape Shape
		{
			get
			{
				Vector3 c = transform.position + Offset;
				Vector3 half = Vector3.up * Half;
				return Shape.Capsule(c - half, c + half, Radius);
			}
		}

		/// <summary>Moves by motion, stopping at and sliding along non-trigger colliders; sends OnControllerColliderHit for each one met.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			float r = Radius;
			float half = Half;
			Vector3 start = transform.position + Offset;
			List<Physics.Contact> contacts = new List<Physics.Contact>();
			Vector3 end = Physics.Slide(this, null, start, new Vector3(r, half + r, r), half, r, motion, contacts);
			transform.position = end - Offset;
			flags = CollisionFlags.None;
			foreach (Physics.Contact contact in contacts)
			{
				if (contact.normal.y > 0.01f)
				{
					flags |= CollisionFlags.Below;
				}
				else if (contact.normal.y < -0.01f)
				{
					flags |= CollisionFlags.Above;
				}
				else
				{
					flags |= CollisionFlags.Sides;
				}
			}
			foreach (Physics.Contact contact in contacts)
			{
				ControllerColliderHit hit = new ControllerColliderHit();
				hit.collider = contact.collider;
				hit.point = contact.point;
				hit.normal = contact.normal;
				hit.moveDirection = contact.direction;
				gameObject.SendMessage("OnControllerColliderHit", hit);
			}
			return flags;
		}

		/// <summary>Moves at speed (units a second) along the ground, y ignored, falling under gravity while not grounded.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			fallSpeed = (isGrounded ? 0f : fallSpeed) + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public class ControllerColliderHit
	{
		public Collider collider;

		public Vector3 point;

		public Vector3 normal;

		/// <summary>Which way the controller was moving when it met the collider.</summary>
		public Vector3 moveDirection;
	}
}
