// Stand-in for UnityEngine.EventSystems.EventSystem (Unity's API, plain .NET implementation).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Keeps the selected UI object and, per pointer, the object the pointer is over. The first enabled
	/// EventSystem is current.
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		private GameObject m_CurrentSelected;
		private bool m_SelectionGuard;
		private readonly Dictionary<int, PointerEventData> m_Pointers = new Dictionary<int, PointerEventData>();

		public static EventSystem current
		{
			get
			{
				s_EventSystems.RemoveAll(e => e == null);
				return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
			}
			set
			{
				int index = s_EventSystems.IndexOf(value);
				if (index >= 0)
				{
					s_EventSystems.RemoveAt(index);
					s_EventSystems.Insert(0, value);
				}
			}
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		public bool alreadySelecting
		{
			get { return m_SelectionGuard; }
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		/// <summary>Sends OnDeselect to the old selection and OnSelect to the new one.</summary>
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			if (selected == m_CurrentSelected)
			{
				m_SelectionGuard = false;
				return;
			}
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			m_SelectionGuard = false;
		}

		/// <summary>True while the mouse pointer is over a UI object that is still active.</summary>
		public bool IsPointerOverGameObject()
		{
			return IsPointerOverGameObject(-1);
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			PointerEventData data;
			if (!m_Pointers.TryGetValue(pointerId, out data))
			{
				return false;
			}
			GameObject over = data.pointerEnter;
			return over != null && over.activeInHierarchy;
		}

		internal void SetPointer(PointerEventData data)
		{
			m_Pointers[data.pointerId] = data;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			s_EventSystems.Remove(this);
			base.OnDisable();
		}
	}
}
