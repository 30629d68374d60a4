/*
 * Turns a Button into a two-state toggle. Each click flips the state, shows activeSprite as an
 * override while the toggle is on, and passes the new state to every registered callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ToggleSpriteButton : MonoBehaviour
{
    [SerializeField] private Sprite activeSprite;
    private Button button;
    private bool buttonActive;

    private event Action<bool> onClickHandler;

    private void Awake()
    {
        // GetComponentInParent checks this GameObject first, so the required Button on it is found
        // before any Button on a parent.
        button = gameObject.GetComponentInParent<Button>();

        if (button == null)
        {
            Debug.LogError($"[{this}] Button could not be found!");
            return;
        }

        button.onClick.AddListener(OnClick);
        SetLook();
    }

    private void OnClick()
    {
        buttonActive = !buttonActive;
        SetLook();

        if (onClickHandler != null)
        {
            onClickHandler(buttonActive);
        }
    }

    public void AddOnClickCallback(Action<bool> onClickCallback)
    {
        onClickHandler += onClickCallback;
    }

    void SetLook()
    {
        if (buttonActive)
        {
            button.image.overrideSprite = activeSprite;
        }
        else
        {
            // A null override makes the Image show its own sprite again.
            button.image.overrideSprite = null;
        }
    }
}
