// Stand-in for the engine's physics: queries on simple shapes, layers, the fixed step that moves
// rigidbodies, and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics
	{
		internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The gap a mover keeps from what it stops at; a move that ends within it still touches.</summary>
		internal const float Skin = 0.01f;

		static bool[,] ignored = new bool[32, 32];

		static HashSet<Pair> triggers = new HashSet<Pair>();

		static HashSet<Pair> touching = new HashSet<Pair>();

		internal struct Contact
		{
			public Collider self;

			public Collider collider;

			public Vector3 point;

			public Vector3 normal;

			public Vector3 direction;
		}

		/// <summary>Two colliders, in either order.</summary>
		struct Pair : IEquatable<Pair>
		{
			public Collider a;

			public Collider b;

			public Pair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(Pair other)
			{
				return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b)) || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
			}

			public override bool Equals(object other)
			{
				return other is Pair && Equals((Pair)other);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}

		internal static void Reset()
		{
			ignored = new bool[32, 32];
			triggers.Clear();
			touching.Clear();
		}

		/// <summary>The live colliders of the scene, in creation order.</summary>
		internal static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Runtime.Objects())
			{
				if (!go.activeFlag)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					Collider collider = c as Collider;
					if (collider != null && !collider.destroyed)
					{
						found.Add(collider);
					}
				}
			}
			return found;
		}

		static bool InMask(Collider c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		/// <summary>The nearest collider (triggers too) on the layers of the mask that the ray enters within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			List<RaycastHit> hits = RaycastAll(origin, direction, distance, layerMask);
			foreach (RaycastHit hit in hits)
			{
				if (hitInfo.collider == null || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
				}
			}
			return hitInfo.collider != null;
		}

		static List<RaycastHit> RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-12f)
			{
				return hits;
			}
			direction = direction.normalized;
			foreach (Collider c in Colliders())
			{
				float at;
				Vector3 normal;
				if (InMask(c, layerMask) && c.Shape.Raycast(origin, direction, distance, out at, out normal))
				{
					RaycastHit hit = new RaycastHit();
					hit.point = origin + direction * at;
					hit.normal = normal;
					hit.distance = at;
					hit.collider = c;
					hits.Add(hit);
				}
			}
			return hits;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 direction = end - start;
			return Raycast(start, direction, out hitInfo, direction.magnitude, layerMask);
		}

		/// <summary>The colliders (triggers too) on the layers of the mask whose bounds the sphere touches: the engine documents that only bounds are checked.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				if (InMask(c, layerMask) && c.bounds.SqrDistance(position) <= radius * radius)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			if (layer1 >= 0 && layer1 < 32 && layer2 >= 0 && layer2 < 32)
			{
				ignored[layer1, layer2] = ignored[layer2, layer1] = true;
			}
		}

		static bool Ignored(Collider a, Collider b)
		{
			return ignored[a.gameObject.layer & 31, b.gameObject.layer & 31];
		}

		/// <summary>Two colliders of one object or of one rigidbody never meet.</summary>
		static bool Together(Collider a, Collider b)
		{
			if (a.gameObject == b.gameObject)
			{
				return true;
			}
			Rigidbody body = a.attachedRigidbody;
			return body != null && body == b.attachedRigidbody;
		}

		internal static Bounds Union(List<Collider> colliders)
		{
			Bounds all = colliders[0].bounds;
			foreach (Collider c in colliders)
			{
				all.Encapsulate(c.bounds);
			}
			return all;
		}

		/// <summary>
		/// Sweeps a mover (its centre; its half sizes as a box; an upright capsule of half segment
		/// half and radius r) along motion through the non-trigger colliders that block it, stopping
		/// at each and sliding along it; adds what it met to contacts and gives the new centre.
		/// </summary>
		internal static Vector3 Slide(Collider self, Rigidbody body, Vector3 start, Vector3 box, float half, float r, Vector3 motion, List<Contact> contacts)
		{
			Bounds region = new Bounds(start, box * 2f);
			region.Encapsulate(new Bounds(start + motion, box * 2f));
			region.Expand(Skin * 4f);
			List<Collider> blocking = new List<Collider>();
			List<Shape> grown = new List<Shape>();
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || c.transform.IsChildOf(self.transform) || (body != null && c.attachedRigidbody == body)
					|| Ignored(self, c) || !c.bounds.Intersects(region))
				{
					continue;
				}
				blocking.Add(c);
				grown.Add(c.Shape.Grown(box, half, r));
			}
			Vector3 position = start;
			Vector3 remaining = motion;
			for (int pass = 0; pass < 4; pass++)
			{
				float length = remaining.magnitude;
				if (length < 1e-6f)
				{
					break;
				}
				Vector3 direction = remaining / length;
				float nearest = length + Skin;
				int met = -1;
				Vector3 metNormal = Vector3.zero;
				for (int i = 0; i < blocking.Count; i++)
				{
					float distance;
					Vector3 normal;
					bool inside;
					if (grown[i].Cast(position, direction, nearest, out distance, out normal, out inside)
						&& !(inside && Vector3.Dot(normal, direction) >= 0f) && (distance < nearest || met < 0))
					{
						nearest = distance;
						met = i;
						metNormal = normal;
					}
				}
				if (met < 0)
				{
					position += remaining;
					break;
				}
				float travel = Mathf.Clamp(nearest - Skin, 0f, length);
				position += direction * travel;
				Contact contact = new Contact();
				contact.self = self;
				contact.collider = blocking[met];
				contact.normal = metNormal;
				contact.direction = direction;
				contact.point = blocking[met].Shape.Surface(position);
				contacts.Add(contact);
				remaining = direction * (length - travel);
				remaining -= metNormal * Vector3.Dot(remaining, metNormal);
			}
			return position;
		}

		/// <summary>
		/// One fixed step: rigidbodies move, then OnTriggerEnter/Stay/Exit go to both colliders of
		/// each pair that starts, keeps or stops overlapping where one is a trigger and one has a
		/// rigidbody or is a CharacterController, and OnCollisionEnter to both of each pair that
		/// starts touching where a moving rigidbody met a non-trigger collider.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			List<Contact> contacts = new List<Contact>();
			foreach (GameObject go in Runtime.Objects())
			{
				if (go.activeFlag)
				{
					foreach (Rigidbody body in go.GetComponents<Rigidbody>())
					{
						body.Step(deltaTime, contacts);
					}
				}
			}
			List<Collider> colliders = Colliders();
			Shape[] shapes = new Shape[colliders.Count];
			Bounds[] bounds = new Bounds[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
			{
				shapes[i] = colliders[i].Shape;
				bounds[i] = shapes[i].bounds;
			}
			HashSet<Pair> overlapping = new HashSet<Pair>();
			for (int i = 0; i < colliders.Count; i++)
			{
				Collider x = colliders[i];
				if (!(x is CharacterController) && x.attachedRigidbody == null)
				{
					continue;
				}
				for (int j = 0; j < colliders.Count; j++)
				{
					Collider y = colliders[j];
					if (i != j && (x.isTrigger || y.isTrigger) && bounds[i].Intersects(bounds[j]) && !Together(x, y) && !Ignored(x, y)
						&& Shape.Distance(shapes[i], shapes[j]) <= 0f)
					{
						overlapping.Add(new Pair(x, y));
					}
				}
			}
			HashSet<Pair> touched = new HashSet<Pair>();
			foreach (Pair kept in touching)
			{
				if (kept.a.Live && kept.b.Live && Shape.Distance(kept.a.Shape, kept.b.Shape) <= Skin * 5f)
				{
					touched.Add(kept);
				}
			}
			List<Contact> started = new List<Contact>();
			foreach (Contact contact in contacts)
			{
				if (touched.Add(new Pair(contact.self, contact.collider)) && !touching.Contains(new Pair(contact.self, contact.collider)))
				{
					started.Add(contact);
				}
			}
			HashSet<Pair> before = triggers;
			triggers = overlapping;
			touching = touched;
			foreach (Pair pair in overlapping)
			{
				string message = before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(pair.a, message, pair.b);
				Send(pair.b, message, pair.a);
			}
			foreach (Pair pair in before)
			{
				if (!overlapping.Contains(pair) && pair.a.Live && pair.b.Live)
				{
					Send(pair.a, "OnTriggerExit", pair.b);
					Send(pair.b, "OnTriggerExit", pair.a);
				}
			}
			foreach (Contact contact in started)
			{
				Send(contact.self, "OnCollisionEnter", new Collision(contact.collider));
				Send(contact.collider, "OnCollisionEnter", new Collision(contact.self));
			}
		}

		/// <summary>Sends a physics message to the collider's object, and to its rigidbody's object when that is another.</summary>
		static void Send(Collider to, string message, object value)
		{
			if (!to.Live)
			{
				return;
			}
			to.gameObject.SendMessage(message, value);
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject)
			{
				body.gameObject.SendMessage(message, value);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;

		public Vector3 normal;

		public float distance;

		public Collider collider;
	}

	public struct LayerMask
	{
		internal static string[] names = new string[32];

		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			LayerMask mask = new LayerMask();
			mask.value = value;
			return mask;
		}

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(names, layerName);
		}
	}

	/// <summary>What a collider met, as OnCollisionEnter gives it: the other collider.</summary>
	public class Collision
	{
		public Collider collider;

		internal Collision(Collider other)
		{
			collider = other;
		}

		public GameObject gameObject
		{
			get { return collider == null ? null : collider.gameObject; }
		}
	}
}
