// Stand-in for UnityEngine.AI's NavMeshAgent (Unity's API, plain .NET implementation): moves straight to its destination.
using System;

namespace UnityEngine.AI
{
	/// <summary>
	/// An agent without a navigation mesh: each frame it moves its transform in a straight line toward
	/// its destination at its speed, turning toward its direction of travel, and stops once within
	/// stoppingDistance. Paths are never pending and remainingDistance is the straight distance.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		private float m_Speed = 3.5f;
		private float m_AngularSpeed = 120f;
		private float m_Acceleration = 8f;
		private float m_StoppingDistance;
		private bool m_UpdateRotation = true;
		private bool m_IsStopped;
		private bool m_HasPath;
		private Vector3 m_Destination;
		private Vector3 m_Velocity = Vector3.zero;

		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		/// <summary>Degrees per second the agent turns toward its direction of travel.</summary>
		public float angularSpeed
		{
			get { return m_AngularSpeed; }
			set { m_AngularSpeed = value; }
		}

		/// <summary>Kept; the agent moves at full speed at once.</summary>
		public float acceleration
		{
			get { return m_Acceleration; }
			set { m_Acceleration = value; }
		}

		public float stoppingDistance
		{
			get { return m_StoppingDistance; }
			set { m_StoppingDistance = value; }
		}

		public bool updateRotation
		{
			get { return m_UpdateRotation; }
			set { m_UpdateRotation = value; }
		}

		public bool isStopped
		{
			get { return m_IsStopped; }
			set
			{
				m_IsStopped = value;
				if (value)
				{
					m_Velocity = Vector3.zero;
				}
			}
		}

		/// <summary>Where the agent is going; setting it starts a path there. With no path it is the agent's position.</summary>
		public Vector3 destination
		{
			get { return m_HasPath ? m_Destination : transform.position; }
			set { SetDestination(value); }
		}

		public bool hasPath
		{
			get { return m_HasPath; }
		}

		public bool pathPending
		{
			get { return false; }
		}

		/// <summary>The straight distance to the destination; 0 with no path.</summary>
		public float remainingDistance
		{
			get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
		}

		/// <summary>The movement of the last frame, per second.</summary>
		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		public void ResetPath()
		{
			m_HasPath = false;
			m_Velocity = Vector3.zero;
		}

		private void OnDisable()
		{
			m_Velocity = Vector3.zero;
		}

		private void Update()
		{
			float deltaTime = Time.deltaTime;
			if (!m_HasPath || m_IsStopped || deltaTime <= 0f)
			{
				m_Velocity = Vector3.zero;
				return;
			}
			Vector3 position = transform.position;
			Vector3 toTarget = m_Destination - position;
			float distance = toTarget.magnitude;
			if (distance <= m_StoppingDistance)
			{
				m_Velocity = Vector3.zero;
				return;
			}
			// Moves on until it is within stoppingDistance (as Unity's agent, which comes to rest
			// inside that radius, so remainingDistance <= stoppingDistance holds on arrival), never
			// past the destination.
			float step = Math.Min(m_Speed * deltaTime, distance);
			Vector3 direction = toTarget / distance;
			transform.position = step >= distance ? m_Destination : position + direction * step;
			m_Velocity = direction * (step / deltaTime);

			if (m_UpdateRotation)
			{
				Vector3 flat = new Vector3(direction.x, 0f, direction.z);
				if (flat.sqrMagnitude > 1e-8f)
				{
					Quaternion facing = Quaternion.LookRotation(flat.normalized, Vector3.up);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, facing, m_AngularSpeed * deltaTime);
				}
			}
		}
	}
}
