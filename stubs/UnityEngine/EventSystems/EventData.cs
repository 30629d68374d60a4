// Stand-in for UnityEngine.EventSystems' event data classes (Unity's API, plain .NET implementation).
namespace UnityEngine.EventSystems
{
	public abstract class AbstractEventData
	{
		protected bool m_Used;

		public virtual bool used
		{
			get { return m_Used; }
		}

		public virtual void Reset()
		{
			m_Used = false;
		}

		public virtual void Use()
		{
			m_Used = true;
		}
	}

	public class BaseEventData : AbstractEventData
	{
		private readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		internal EventSystem eventSystem
		{
			get { return m_EventSystem; }
		}

		public GameObject selectedObject
		{
			get { return (object)m_EventSystem == null ? null : m_EventSystem.currentSelectedGameObject; }
			set
			{
				if ((object)m_EventSystem != null)
				{
					m_EventSystem.SetSelectedGameObject(value, this);
				}
			}
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			pointerId = -1;
		}

		/// <summary>The object the pointer is over; set when the pointer enters an object and cleared when it leaves.</summary>
		public GameObject pointerEnter { get; set; }

		/// <summary>-1 is the left mouse button (the mouse pointer), touches use their finger id.</summary>
		public int pointerId { get; set; }

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public InputButton button { get; set; }

	}
}
