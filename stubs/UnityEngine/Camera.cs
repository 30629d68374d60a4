// Stand-in for UnityEngine's Camera (Unity's API, plain .NET implementation).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A camera that renders nothing but projects: it looks down its transform's forward (+z) with
	/// y up, over the whole screen (Screen.width by Screen.height pixels, origin bottom left).
	/// </summary>
	public class Camera : Behaviour
	{
		private float m_FieldOfView = 60f;
		private bool m_Orthographic;
		private float m_OrthographicSize = 5f;
		private float m_NearClipPlane = 0.3f;
		private float m_FarClipPlane = 1000f;
		private float m_Aspect = -1f;
		private int m_CullingMask = -1;
		private float m_Depth;

		/// <summary>The first enabled camera on an active GameObject tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = Object.FindObjectsOfType<Camera>();
				for (int i = 0; i < cameras.Length; i++)
				{
					Camera camera = cameras[i];
					if (camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>The vertical field of view in degrees.</summary>
		public float fieldOfView
		{
			get { return m_FieldOfView; }
			set { m_FieldOfView = Math.Clamp(value, 0.00001f, 179f); }
		}

		public bool orthographic
		{
			get { return m_Orthographic; }
			set { m_Orthographic = value; }
		}

		/// <summary>Half the vertical size of the view in world units, when orthographic.</summary>
		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		public float nearClipPlane
		{
			get { return m_NearClipPlane; }
			set { m_NearClipPlane = value; }
		}

		public float farClipPlane
		{
			get { return m_FarClipPlane; }
			set { m_FarClipPlane = value; }
		}

		/// <summary>Width over height: the screen's unless set.</summary>
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / (float)pixelHeight; }
			set { m_Aspect = value; }
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		public int cullingMask
		{
			get { return m_CullingMask; }
			set { m_CullingMask = value; }
		}

		public float depth
		{
			get { return m_Depth; }
			set { m_Depth = value; }
		}

		/// <summary>
		/// A ray from the near clip plane through the pixel (x, y): from the camera's position through
		/// the view frustum when perspective, parallel to forward when orthographic.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector2 ndc = PixelToNormalized(pos);
			Quaternion rotation = transform.rotation;
			Vector3 cameraPosition = transform.position;
			float near = m_NearClipPlane;
			if (m_Orthographic)
			{
				Vector3 local = new Vector3(ndc.x * m_OrthographicSize * aspect, ndc.y * m_OrthographicSize, near);
				return new Ray(cameraPosition + rotation * local, rotation * Vector3.forward);
			}
			float halfHeight = HalfHeightAtUnitDepth();
			Vector3 direction = new Vector3(ndc.x * halfHeight * aspect, ndc.y * halfHeight, 1f);
			return new Ray(cameraPosition + rotation * (direction * near), rotation * direction);
		}

		/// <summary>The pixel a world point projects to; z is its depth along the camera's forward in world units.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float depthAlongForward = local.z;
			float ndcX;
			float ndcY;
			if (m_Orthographic)
			{
				ndcX = local.x / (m_OrthographicSize * aspect);
				ndcY = local.y / m_OrthographicSize;
			}
			else
			{
				float z = depthAlongForward;
				if (Math.Abs(z) < 1e-6f)
				{
					z = z < 0f ? -1e-6f : 1e-6f;
				}
				float halfHeight = HalfHeightAtUnitDepth();
				ndcX = local.x / (z * halfHeight * aspect);
				ndcY = local.y / (z * halfHeight);
			}
			return new Vector3((ndcX + 1f) * 0.5f * pixelWidth, (ndcY + 1f) * 0.5f * pixelHeight, depthAlongForward);
		}

		private float HalfHeightAtUnitDepth()
		{
			return (float)Math.Tan(m_FieldOfView * 0.5 * Math.PI / 180.0);
		}

		/// <summary>Pixel coordinates to -1..1 over the screen.</summary>
		private Vector2 PixelToNormalized(Vector3 pixel)
		{
			return new Vector2(pixel.x / pixelWidth * 2f - 1f, pixel.y / pixelHeight * 2f - 1f);
		}
	}
}
