// Stand-in for UnityEngine.EventSystems.ExecuteEvents (Unity's API, plain .NET implementation).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Sends an event to the handlers on a GameObject, as Unity's input modules do. The pointer-enter
	/// and pointer-exit events also keep the pointer's hovered object (PointerEventData.pointerEnter,
	/// read by EventSystem.IsPointerOverGameObject), the bookkeeping an input module does around them.
	/// </summary>
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		private static readonly EventFunction<IPointerEnterHandler> s_PointerEnterHandler = (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
		private static readonly EventFunction<IPointerExitHandler> s_PointerExitHandler = (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
		private static readonly EventFunction<IPointerDownHandler> s_PointerDownHandler = (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
		private static readonly EventFunction<IPointerUpHandler> s_PointerUpHandler = (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
		private static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
		private static readonly EventFunction<IDragHandler> s_DragHandler = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
		private static readonly EventFunction<ISelectHandler> s_SelectHandler = (h, d) => h.OnSelect(d);
		private static readonly EventFunction<IDeselectHandler> s_DeselectHandler = (h, d) => h.OnDeselect(d);
		private static readonly EventFunction<ISubmitHandler> s_SubmitHandler = (h, d) => h.OnSubmit(d);

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return s_PointerEnterHandler; } }
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return s_PointerExitHandler; } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return s_PointerDownHandler; } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return s_PointerUpHandler; } }
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return s_PointerClickHandler; } }
		public static EventFunction<IDragHandler> dragHandler { get { return s_DragHandler; } }
		public static EventFunction<ISelectHandler> selectHandler { get { return s_SelectHandler; } }
		public static EventFunction<IDeselectHandler> deselectHandler { get { return s_DeselectHandler; } }
		public static EventFunction<ISubmitHandler> submitHandler { get { return s_SubmitHandler; } }

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			T result = data as T;
			if (result == null)
			{
				// Null event data gives this ArgumentException, which names null. In Unity, the
				// same call throws a NullReferenceException instead.
				throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().ToString(), typeof(T)));
			}
			return result;
		}

		/// <summary>Calls the functor on every handler of type T on the target (Behaviours only while active and enabled); true when there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null)
			{
				return false;
			}
			// Unlike Unity's Execute, which leaves pointerEnter to the input module, this updates
			// the hovered object before any handler runs. It does so even when the target has no
			// handler for the event.
			TrackHover(target, eventData, functor);
			List<T> handlers = GetHandlers<T>(target);
			foreach (T handler in handlers)
			{
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>Sends the event to the first object, from root up through its parents, that handles it; returns that object.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			if (root == null)
			{
				return null;
			}
			for (Transform t = root.transform; (object)t != null; t = t.parent)
			{
				if (GetHandlers<T>(t.gameObject).Count > 0)
				{
					Execute(t.gameObject, eventData, callbackFunction);
					return t.gameObject;
				}
			}
			return null;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return go != null && GetHandlers<T>(go).Count > 0;
		}

		/// <summary>The first object, from root up through its parents, that handles events of type T.</summary>
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null)
			{
				return null;
			}
			for (Transform t = root.transform; (object)t != null; t = t.parent)
			{
				if (CanHandleEvent<T>(t.gameObject))
				{
					return t.gameObject;
				}
			}
			return null;
		}

		private static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> result = new List<T>();
			if (!target.activeInHierarchy)
			{
				return result;
			}
			foreach (T handler in target.GetComponents<T>())
			{
				Behaviour behaviour = handler as Behaviour;
				if ((object)behaviour != null && !behaviour.isActiveAndEnabled)
				{
					continue;
				}
				result.Add(handler);
			}
			return result;
		}

		private static void TrackHover<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
		{
			PointerEventData pointer = eventData as PointerEventData;
			if (pointer == null)
			{
				return;
			}
			if ((object)functor == (object)s_PointerEnterHandler)
			{
				pointer.pointerEnter = target;
			}
			else if ((object)functor == (object)s_PointerExitHandler)
			{
				// Exit clears the hover only while it still names this target. So an exit that
				// arrives after an enter on another object keeps that newer object.
				if (pointer.pointerEnter == target)
				{
					pointer.pointerEnter = null;
				}
			}
			else
			{
				return;
			}
			// The pointer is registered with its own event system, or else the current one. With
			// neither, the hover change stays only on the event data and IsPointerOverGameObject
			// never sees it.
			EventSystem system = (object)pointer.eventSystem != null ? pointer.eventSystem : EventSystem.current;
			if ((object)system != null)
			{
				system.SetPointer(pointer);
			}
		}
	}
}
