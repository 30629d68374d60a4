// Stand-in for UnityEngine's Collider, BoxCollider and SphereCollider (Unity's API, plain .NET implementation).
using System;

namespace UnityEngine
{
	/// <summary>A shape that Physics.Raycast can hit; its world placement comes from its transform.</summary>
	public class Collider : Component
	{
		private bool m_Enabled = true;
		private bool m_IsTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		/// <summary>The world-space axis-aligned box around the collider.</summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		/// <summary>
		/// The nearest entry of the ray into this shape within maxDistance. A ray that starts inside the
		/// shape does not hit it, as in Unity.
		/// </summary>
		internal virtual bool IntersectRay(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return false;
		}

		internal static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}
	}

	public class BoxCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private Vector3 m_Size = Vector3.one;

		/// <summary>The box's centre in the transform's local space.</summary>
		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		/// <summary>The box's size in the transform's local space.</summary>
		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		public override Bounds bounds
		{
			get
			{
				Quaternion rotation = transform.rotation;
				Vector3 half = WorldHalfExtents();
				Vector3 axisX = Abs(rotation * Vector3.right) * half.x;
				Vector3 axisY = Abs(rotation * Vector3.up) * half.y;
				Vector3 axisZ = Abs(rotation * Vector3.forward) * half.z;
				Vector3 extents = axisX + axisY + axisZ;
				return new Bounds(transform.TransformPoint(m_Center), extents * 2f);
			}
		}

		private Vector3 WorldHalfExtents()
		{
			return Abs(Vector3.Scale(m_Size, transform.lossyScale)) * 0.5f;
		}

		/// <summary>Slab test in the box's own (rotated) frame.</summary>
		internal override bool IntersectRay(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Quaternion rotation = transform.rotation;
			Quaternion inverse = Quaternion.Inverse(rotation);
			Vector3 worldCenter = transform.TransformPoint(m_Center);
			Vector3 half = WorldHalfExtents();
			Vector3 origin = inverse * (ray.origin - worldCenter);
			Vector3 direction = inverse * ray.direction;

			float tEnter = float.NegativeInfinity;
			float tExit = float.PositiveInfinity;
			int enterAxis = -1;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = origin[axis];
				float d = direction[axis];
				float h = half[axis];
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < -h || o > h)
					{
						return false;
					}
					continue;
				}
				float t1 = (-h - o) / d;
				float t2 = (h - o) / d;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > tEnter)
				{
					tEnter = t1;
					enterAxis = axis;
				}
				if (t2 < tExit)
				{
					tExit = t2;
				}
				if (tEnter > tExit)
				{
					return false;
				}
			}
			// Starting inside (or on) the box, or the box lies behind or beyond reach: no hit.
			if (enterAxis < 0 || tEnter < 0f || tEnter > maxDistance)
			{
				return false;
			}
			Vector3 localNormal = Vector3.zero;
			localNormal[enterAxis] = direction[enterAxis] > 0f ? -1f : 1f;
			hit.distance = tEnter;
			hit.point = ray.GetPoint(tEnter);
			hit.normal = rotation * localNormal;
			hit.collider = this;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private float m_Radius = 0.5f;

		/// <summary>The sphere's centre in the transform's local space.</summary>
		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		/// <summary>The radius in local space, scaled by the largest axis of the transform's lossy scale.</summary>
		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		public override Bounds bounds
		{
			get
			{
				float r = WorldRadius();
				return new Bounds(transform.TransformPoint(m_Center), new Vector3(r, r, r) * 2f);
			}
		}

		private float WorldRadius()
		{
			Vector3 scale = Abs(transform.lossyScale);
			return Math.Abs(m_Radius) * Math.Max(scale.x, Math.Max(scale.y, scale.z));
		}

		internal override bool IntersectRay(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 worldCenter = transform.TransformPoint(m_Center);
			float r = WorldRadius();
			Vector3 toOrigin = ray.origin - worldCenter;
			Vector3 direction = ray.direction;
			float c = Vector3.Dot(toOrigin, toOrigin) - r * r;
			if (c <= 0f)
			{
				// The ray starts inside the sphere.
				return false;
			}
			float b = Vector3.Dot(toOrigin, direction);
			if (b > 0f)
			{
				// Outside and pointing away.
				return false;
			}
			float discriminant = b * b - c;
			if (discriminant < 0f)
			{
				return false;
			}
			float t = -b - (float)Math.Sqrt(discriminant);
			if (t < 0f || t > maxDistance)
			{
				return false;
			}
			Vector3 point = ray.GetPoint(t);
			hit.distance = t;
			hit.point = point;
			hit.normal = (point - worldCenter).normalized;
			hit.collider = this;
			return true;
		}
	}
}
