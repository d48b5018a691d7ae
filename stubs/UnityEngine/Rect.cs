// Stand-in for the engine's Rect: a 2D rectangle by position and size.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		float m_x;
		float m_y;
		float m_width;
		float m_height;

		public Rect(float left, float top, float width, float height)
		{
			m_x = left;
			m_y = top;
			m_width = width;
			m_height = height;
		}

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } set { m_height = value; } }

		// Setting an edge moves that edge only; the opposite edge stays.
		public float xMin
		{
			get { return m_x; }
			set
			{
				float right = xMax;
				m_x = value;
				m_width = right - m_x;
			}
		}

		public float yMin
		{
			get { return m_y; }
			set
			{
				float bottom = yMax;
				m_y = value;
				m_height = bottom - m_y;
			}
		}

		public float xMax { get { return m_x + m_width; } set { m_width = value - m_x; } }
		public float yMax { get { return m_y + m_height; } set { m_height = value - m_y; } }

		public Vector2 center
		{
			get { return new Vector2(m_x + m_width / 2f, m_y + m_height / 2f); }
			set
			{
				m_x = value.x - m_width / 2f;
				m_y = value.y - m_height / 2f;
			}
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.m_x == b.m_x && a.m_y == b.m_y && a.m_width == b.m_width && a.m_height == b.m_height;
		}

		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }

		public override int GetHashCode() { return HashCode.Combine(m_x, m_y, m_width, m_height); }

		public override string ToString()
		{
			return "(left:" + Mathf.Format(m_x, "F2") + ", top:" + Mathf.Format(m_y, "F2") + ", width:" + Mathf.Format(m_width, "F2") + ", height:" + Mathf.Format(m_height, "F2") + ")";
		}
	}
}
