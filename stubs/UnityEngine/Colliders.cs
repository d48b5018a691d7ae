// Stand-in for the engine's colliders: a box, a sphere, and a mesh taken as its bounds,
// each a simple shape in world space for the stand-in physics.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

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

		public Bounds bounds
		{
			get { return Shape.bounds; }
		}

		internal virtual Shape Shape
		{
			get { return Shape.Box(transform.position, Quaternion.identity, Vector3.zero); }
		}

		/// <summary>Takes part in physics: enabled, on an active object of the scene.</summary>
		internal bool Live
		{
			get { return !destroyed && gameObject.activeFlag && gameObject.InScene; }
		}

		internal static float MaxAbs(float a, float b)
		{
			return Math.Max(Math.Abs(a), Math.Abs(b));
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;

		public Vector3 size = Vector3.one;

		internal override Shape Shape
		{
			get
			{
				Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
				return Shape.Box(transform.TransformPoint(center), transform.rotation, Shape.Abs(half));
			}
		}
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Shape Shape
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 c = transform.position;
				return Shape.Capsule(c, c, radius * MaxAbs(scale.x, MaxAbs(scale.y, scale.z)));
			}
		}
	}

	/// <summary>A mesh collider is taken as the box of its MeshFilter's mesh bounds, or as the renderer's bounds.</summary>
	public sealed class MeshCollider : Collider
	{
		public bool convex;

		internal override Shape Shape
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Mesh mesh = filter == null ? null : filter.mesh;
				if (mesh != null)
				{
					Bounds local = mesh.bounds;
					if (local.extents == Vector3.zero && mesh.vertices.Length > 0)
					{
						local = new Bounds(mesh.vertices[0], Vector3.zero);
						foreach (Vector3 v in mesh.vertices)
						{
							local.Encapsulate(v);
						}
					}
					Vector3 half = Vector3.Scale(transform.lossyScale, local.extents);
					return Shape.Box(transform.TransformPoint(local.center), transform.rotation, Shape.Abs(half));
				}
				Renderer shown = GetComponent<Renderer>();
				if (shown != null)
				{
					Bounds world = shown.bounds;
					return Shape.Box(world.center, Quaternion.identity, world.extents);
				}
				return base.Shape;
			}
		}
	}

	/// <summary>
	/// A collider's shape in world space: an oriented box, or a capsule (a segment grown by a radius,
	/// a sphere when both ends meet).
	/// </summary>
	internal struct Shape
	{
		public bool isBox;

		public Vector3 center;

		public Quaternion rotation;

		public Vector3 extents;

		public Vector3 a;

		public Vector3 b;

		public float radius;

		public static Shape Box(Vector3 center, Quaternion rotation, Vector3 extents)
		{
			Shape s = new Shape();
			s.isBox = true;
			s.center = center;
			s.rotation = rotation;
			s.extents = extents;
			return s;
		}

		public static Shape Capsule(Vector3 a, Vector3 b, float radius)
		{
			Shape s = new Shape();
			s.a = a;
			s.b = b;
			s.center = (a + b) * 0.5f;
			s.rotation = Quaternion.identity;
			s.radius = radius;
			return s;
		}

		public static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}

		Vector3 Axis(int i)
		{
			Vector3 unit = Vector3.zero;
			unit[i] = 1f;
			return rotation * unit;
		}

		/// <summary>The box's half sizes along the world axes.</summary>
		Vector3 WorldExtents()
		{
			Vector3 half = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				half += Abs(Axis(i) * extents[i]);
			}
			return half;
		}

		public Bounds bounds
		{
			get
			{
				if (isBox)
				{
					return new Bounds(center, WorldExtents() * 2f);
				}
				Bounds box = new Bounds(a, Vector3.zero);
				box.Encapsulate(b);
				box.Expand(radius * 2f);
				return box;
			}
		}

		public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float length2 = ab.sqrMagnitude;
			if (length2 < 1e-12f)
			{
				return a;
			}
			return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / length2);
		}

		/// <summary>The point of the core (the box, or the capsule's segment) nearest to p.</summary>
		public Vector3 Closest(Vector3 p)
		{
			if (!isBox)
			{
				return ClosestOnSegment(a, b, p);
			}
			Vector3 local = Quaternion.Inverse(rotation) * (p - center);
			for (int i = 0; i < 3; i++)
			{
				local[i] = Mathf.Clamp(local[i], -extents[i], extents[i]);
			}
			return center + rotation * local;
		}

		/// <summary>The point of the surface nearest to p, for contact points.</summary>
		public Vector3 Surface(Vector3 p)
		{
			Vector3 core = Closest(p);
			Vector3 away = p - core;
			return away.sqrMagnitude < 1e-12f ? core : core + away.normalized * radius;
		}

		/// <summary>The gap between two shapes (0 or less when they overlap), by alternating nearest points of their cores.</summary>
		public static float Distance(Shape s, Shape t)
		{
			Vector3 p = s.center;
			Vector3 q = t.Closest(p);
			for (int i = 0; i < 24; i++)
			{
				Vector3 nextP = s.Closest(q);
				Vector3 nextQ = t.Closest(nextP);
				bool settled = (nextP - p).sqrMagnitude < 1e-10f && (nextQ - q).sqrMagnitude < 1e-10f;
				p = nextP;
				q = nextQ;
				if (settled)
				{
					break;
				}
			}
			return (p - q).magnitude - s.radius - t.radius;
		}

		/// <summary>The shape grown by a mover taken as a box of half sizes box along the world axes, and as an upright capsule of the half segment half and radius r: the mover's centre then meets the grown shape where the mover meets this one.</summary>
		public Shape Grown(Vector3 box, float half, float r)
		{
			if (isBox)
			{
				Vector3 grown = extents;
				for (int i = 0; i < 3; i++)
				{
					Vector3 axis = Abs(Axis(i));
					grown[i] += axis.x * box.x + axis.y * box.y + axis.z * box.z;
				}
				return Box(center, rotation, grown);
			}
			Vector3 ab = b - a;
			if (ab.sqrMagnitude < 1e-8f || Math.Abs(ab.normalized.y) > 0.99f)
			{
				Vector3 low = a.y < b.y ? a : b;
				Vector3 high = a.y < b.y ? b : a;
				return Capsule(low - Vector3.up * half, high + Vector3.up * half, radius + r);
			}
			Shape tilted = Box(center, Quaternion.FromToRotation(Vector3.up, ab), new Vector3(radius, ab.magnitude * 0.5f + radius, radius));
			return tilted.Grown(box, half, r);
		}

		/// <summary>A ray against the shape, direction of unit length. When the origin is inside, inside is set and the normal points out through the nearest side.</summary>
		public bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal, out bool inside)
		{
			return isBox ? CastBox(origin, direction, maxDistance, out distance, out normal, out inside)
				: CastCapsule(origin, direction, maxDistance, out distance, out normal, out inside);
		}

		/// <summary>A ray from outside the shape; none is found from inside, as the engine documents.</summary>
		public bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal)
		{
			bool inside;
			return Cast(origin, direction, maxDistance, out distance, out normal, out inside) && !inside;
		}

		bool CastBox(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal, out bool inside)
		{
			Quaternion inverse = Quaternion.Inverse(rotation);
			Vector3 o = inverse * (origin - center);
			Vector3 d = inverse * direction;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			Vector3 face = Vector3.zero;
			distance = 0f;
			normal = Vector3.zero;
			inside = false;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) >= extents[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (-extents[i] - o[i]) / d[i];
				float t2 = (extents[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > near)
				{
					near = t1;
					face = Vector3.zero;
					face[i] = d[i] > 0f ? -1f : 1f;
				}
				far = Math.Min(far, t2);
			}
			if (near > far || far < 0f || near > maxDistance)
			{
				return false;
			}
			if (near < 0f)
			{
				inside = true;
				float least = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float depth = extents[i] - Math.Abs(o[i]);
					if (depth < least)
					{
						least = depth;
						face = Vector3.zero;
						face[i] = o[i] >= 0f ? 1f : -1f;
					}
				}
			}
			else
			{
				distance = near;
			}
			normal = rotation * face;
			return true;
		}

		bool CastCapsule(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal, out bool inside)
		{
			distance = 0f;
			Vector3 nearest = ClosestOnSegment(a, b, origin);
			inside = (origin - nearest).sqrMagnitude < radius * radius;
			if (inside)
			{
				normal = Outward(origin - nearest);
				return true;
			}
			float best = Math.Min(CastSphere(a, origin, direction), CastSphere(b, origin, direction));
			Vector3 ab = b - a;
			float length = ab.magnitude;
			if (length > 1e-6f)
			{
				Vector3 axis = ab / length;
				Vector3 oa = origin - a;
				Vector3 dSide = direction - axis * Vector3.Dot(direction, axis);
				Vector3 oSide = oa - axis * Vector3.Dot(oa, axis);
				float qa = dSide.sqrMagnitude;
				float qb = Vector3.Dot(dSide, oSide);
				float qc = oSide.sqrMagnitude - radius * radius;
				float h = qb * qb - qa * qc;
				if (qa > 1e-12f && h >= 0f)
				{
					float t = (-qb - (float)Math.Sqrt(h)) / qa;
					float along = Vector3.Dot(oa + direction * t, axis);
					if (t >= 0f && along >= 0f && along <= length)
					{
						best = Math.Min(best, t);
					}
				}
			}
			normal = Vector3.zero;
			if (best > maxDistance)
			{
				return false;
			}
			distance = best;
			Vector3 point = origin + direction * best;
			normal = Outward(point - ClosestOnSegment(a, b, point));
			return true;
		}

		float CastSphere(Vector3 c, Vector3 origin, Vector3 direction)
		{
			Vector3 oc = origin - c;
			float half = Vector3.Dot(oc, direction);
			float h = half * half - (oc.sqrMagnitude - radius * radius);
			if (h < 0f)
			{
				return float.PositiveInfinity;
			}
			float t = -half - (float)Math.Sqrt(h);
			return t >= 0f ? t : float.PositiveInfinity;
		}

		static Vector3 Outward(Vector3 v)
		{
			return v.sqrMagnitude < 1e-12f ? Vector3.up : v.normalized;
		}
	}
}
