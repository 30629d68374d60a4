// Stand-in for UnityEngine's Rigidbody (Unity's API, plain .NET implementation): values are kept, nothing is simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private bool m_IsKinematic;
		private Vector3 m_Velocity = Vector3.zero;

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		/// <summary>With no simulation a body only moves when told to, so it sleeps whenever it has no velocity.</summary>
		public bool IsSleeping()
		{
			return m_IsKinematic || m_Velocity.sqrMagnitude == 0f;
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}
	}
}
