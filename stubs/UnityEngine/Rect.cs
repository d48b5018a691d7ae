// Stand-in for the engine's Rect: a 2D rectangle by position and size.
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

		/// <summary>
		/// Only width can be set in this stub; Unity's Rect also lets x, y and height be set.
		/// </summary>
		public float x { get { return m_x; } }
		public float y { get { return m_y; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } }

		public float xMin { get { return m_x; } }
		public float yMin { get { return m_y; } }
		public float xMax { get { return m_x + m_width; } }
		public float yMax { get { return m_y + m_height; } }

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString()
		{
			return "(left:" + Mathf.Format(m_x, "F2") + ", top:" + Mathf.Format(m_y, "F2") + ", width:" + Mathf.Format(m_width, "F2") + ", height:" + Mathf.Format(m_height, "F2") + ")";
		}
	}
}
