// Stand-in for UnityEngine.UI.InputField (Unity's API, plain .NET implementation).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A text field. Typed text (Append, the host's keyboard) goes through onValidateInput one
	/// character at a time ('\0' refuses it) and characterLimit; every change of text fires
	/// onValueChanged. Selecting the field focuses it; DeactivateInputField ends the edit and fires
	/// onEndEdit.
	/// </summary>
	public class InputField : Selectable, ISubmitHandler
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] private int m_CharacterLimit;
		[SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		private OnValidateInput m_OnValidateInput;
		private bool m_HasFocus;

		public string text
		{
			get { return m_Text; }
			set { SetText(value, true); }
		}

		/// <summary>The most characters the text may hold; 0 means no limit.</summary>
		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set
			{
				m_CharacterLimit = Math.Max(0, value);
				if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
				{
					SetText(m_Text, true);
				}
			}
		}

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public OnValidateInput onValidateInput
		{
			get { return m_OnValidateInput; }
			set { m_OnValidateInput = value; }
		}

		private void SetText(string value, bool sendCallback)
		{
			if (value == null)
			{
				value = string.Empty;
			}
			value = value.Replace("\0", string.Empty);
			if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit)
			{
				value = value.Substring(0, m_CharacterLimit);
			}
			if (value == m_Text)
			{
				return;
			}
			m_Text = value;
			if (sendCallback)
			{
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		/// <summary>Types each character at the end of the text, as the keyboard does.</summary>
		public void Append(string input)
		{
			if (input == null)
			{
				return;
			}
			foreach (char c in input)
			{
				Append(c);
			}
		}

		/// <summary>Types one character: onValidateInput may change or refuse it ('\0'); a full field refuses it.</summary>
		protected virtual void Append(char input)
		{
			if (m_OnValidateInput != null)
			{
				input = m_OnValidateInput(m_Text, m_Text.Length, input);
			}
			if (input == '\0')
			{
				return;
			}
			if (m_CharacterLimit > 0 && m_Text.Length >= m_CharacterLimit)
			{
				return;
			}
			m_Text = m_Text + input;
			m_OnValueChanged.Invoke(m_Text);
		}

		public void ActivateInputField()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			m_HasFocus = true;
		}

		/// <summary>Ends editing; a focused field fires onEndEdit with its text.</summary>
		public void DeactivateInputField()
		{
			if (!m_HasFocus)
			{
				return;
			}
			m_HasFocus = false;
			m_OnEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			if (!m_HasFocus)
			{
				ActivateInputField();
			}
		}

		protected override void OnDisable()
		{
			DeactivateInputField();
			base.OnDisable();
		}
	}
}
