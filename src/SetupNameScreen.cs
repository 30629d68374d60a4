/*
 * Handles the name stage. Forward is interactable only while the input field holds text, and typed
 * '<' and '>' are refused. On exit, a non-empty name is stored in GameSave.data.playerName and
 * saved, and an empty one leaves the save untouched.
 */
using System;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetupNameScreen : MonoBehaviour, SetupSequence.ISetupSequenceState
{
    [SerializeField]
    private InputField nameField;

    private SetupSequence setupSequence;

    public void OnStateInitialize(SetupSequence setupSequence)
    {
        gameObject.SetActive(false);
        this.setupSequence = setupSequence;
        // Delegate.Combine appends OnValidateText to any validator already on the field. This runs
        // once, from OnStateInitialize.
        nameField.onValidateInput = (InputField.OnValidateInput)Delegate.Combine(nameField.onValidateInput, new InputField.OnValidateInput(OnValidateText));
    }

    public void OnStateEnter()
    {
        gameObject.SetActive(true);
        setupSequence.ChangeHeaderLocalized("setup_name");
        setupSequence.ForwardInteractable = false;
        // The listener added next is removed in OnStateExit, so each visit holds exactly one.
        EventSystem.current.SetSelectedGameObject(nameField.gameObject);
        nameField.onValueChanged.AddListener(OnNameChanged);
        // Covers coming back with a name already entered, e.g. via Back from Mission, where
        // forward starts enabled.
        if (string.IsNullOrEmpty(nameField.text))
        {
            setupSequence.ForwardInteractable = false;
        }
        else
        {
            setupSequence.ForwardInteractable = true;
        }
    }

    private void OnNameChanged(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            setupSequence.ForwardInteractable = false;
        }
        else
        {
            setupSequence.ForwardInteractable = true;
        }
    }

    private char OnValidateText(string text, int charIndex, char charToValidate)
    {
        if (charToValidate == '<' || charToValidate == '>')
        {
            // Returning '\0' makes the InputField drop the character instead of inserting it.
            charToValidate = '\0';
        }
        return charToValidate;
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
        nameField.onValueChanged.RemoveListener(OnNameChanged);
        // Forward is re-enabled because this stage may have left it off, and the states entered
        // afterwards do not set it back themselves.
        setupSequence.ForwardInteractable = true;
        setupSequence.BackInteractable = true;
        if (!string.IsNullOrEmpty(nameField.text))
        {
            GameSave.data.playerName = nameField.text;
            GameSave.Save();
        }
        gameObject.SetActive(false);
    }

    public SetupSequence.SetupStateType StateType => SetupSequence.SetupStateType.Name;
}
