// Stand-in for UnityEngine's Rect (Unity's API, plain .NET implementation).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public Rect(Vector2 position, Vector2 size)
		{
			m_XMin = position.x;
			m_YMin = position.y;
			m_Width = size.x;
			m_Height = size.y;
		}

		public float x
		{
			get { return m_XMin; }
			set { m_XMin = value; }
		}

		public float y
		{
			get { return m_YMin; }
			set { m_YMin = value; }
		}

		public float width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		public Vector2 position
		{
			get { return new Vector2(m_XMin, m_YMin); }
			set
			{
				m_XMin = value.x;
				m_YMin = value.y;
			}
		}

		public Vector2 size
		{
			get { return new Vector2(m_Width, m_Height); }
			set
			{
				m_Width = value.x;
				m_Height = value.y;
			}
		}

		public Vector2 center
		{
			get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
			set
			{
				m_XMin = value.x - m_Width / 2f;
				m_YMin = value.y - m_Height / 2f;
			}
		}

		/// <summary>Setting a min edge keeps the max edge where it is.</summary>
		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float oldMax = xMax;
				m_XMin = value;
				m_Width = oldMax - m_XMin;
			}
		}

		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float oldMax = yMax;
				m_YMin = value;
				m_Height = oldMax - m_YMin;
			}
		}

		public float xMax
		{
			get { return m_Width + m_XMin; }
			set { m_Width = value - m_XMin; }
		}

		public float yMax
		{
			get { return m_Height + m_YMin; }
			set { m_Height = value - m_YMin; }
		}

		public Vector2 min
		{
			get { return new Vector2(xMin, yMin); }
			set
			{
				xMin = value.x;
				yMin = value.y;
			}
		}

		public Vector2 max
		{
			get { return new Vector2(xMax, yMax); }
			set
			{
				xMax = value.x;
				yMax = value.y;
			}
		}

		/// <summary>Min edges included, max edges excluded; a negative width or height counts from the other side.</summary>
		public bool Contains(Vector2 point)
		{
			// Unity's one-argument Contains does not swap the edges, so there a rect with negative
			// width or height contains no point. This stub always swaps them, which Unity does
			// only when allowInverse is true.
			float x0 = Math.Min(xMin, xMax);
			float x1 = Math.Max(xMin, xMax);
			float y0 = Math.Min(yMin, yMax);
			float y1 = Math.Max(yMin, yMax);
			return point.x >= x0 && point.x < x1 && point.y >= y0 && point.y < y1;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public override string ToString()
		{
			return "(x:" + F(x) + ", y:" + F(y) + ", width:" + F(width) + ", height:" + F(height) + ")";
		}

		private static string F(float v)
		{
			return Mathf.Format(v, "F2");
		}
	}
}
