// Stand-in for UnityEngine.UI.Selectable (Unity's API, plain .NET implementation; tints are kept, never drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Base of the UI controls: interactable (together with the CanvasGroups above it), colors, the
	/// target graphic, and the pointer and selection state.
	/// </summary>
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] private Graphic m_TargetGraphic;

		private bool m_PointerInside;
		private bool m_PointerDown;
		private bool m_HasSelection;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public ColorBlock colors
		{
			get { return m_Colors; }
			set { m_Colors = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		/// <summary>The target graphic as an Image (null when it is not one).</summary>
		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		/// <summary>True while the pointer is inside, pressed, or the control is selected (read by subclasses and tests).</summary>
		protected bool isPointerInside { get { return m_PointerInside; } }
		protected bool isPointerDown { get { return m_PointerDown; } }
		protected bool hasSelection { get { return m_HasSelection; } }

		protected override void Awake()
		{
			// As in Unity's editor, a Selectable without a target graphic uses the Graphic on its own object.
			if (m_TargetGraphic == null)
			{
				m_TargetGraphic = GetComponent<Graphic>();
			}
		}

		/// <summary>Interactable, and no enabled CanvasGroup on this object or its parents (up to one ignoring its parents) turns interaction off.</summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
			{
				return false;
			}
			for (Transform t = transform; (object)t != null; t = t.parent)
			{
				bool stop = false;
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (group.enabled && !group.interactable)
					{
						return false;
					}
					if (group.ignoreParentGroups)
					{
						stop = true;
					}
				}
				if (stop)
				{
					break;
				}
			}
			return true;
		}

		/// <summary>Makes this the EventSystem's selected object.</summary>
		public virtual void Select()
		{
			EventSystem system = EventSystem.current;
			if ((object)system == null || system.alreadySelecting)
			{
				return;
			}
			system.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			if (IsInteractable())
			{
				Select();
			}
			m_PointerDown = true;
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			m_PointerDown = false;
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			m_PointerInside = true;
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			m_PointerInside = false;
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			m_HasSelection = true;
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			m_HasSelection = false;
		}

		protected override void OnDisable()
		{
			m_PointerInside = false;
			m_PointerDown = false;
			m_HasSelection = false;
			base.OnDisable();
		}
	}
}
