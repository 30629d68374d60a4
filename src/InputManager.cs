/*
 * Routes every game input query through one provider created in the static constructor, whose
 * per-frame OnUpdate is bound to the update loop at the same time so stateful inputs stay current.
 * Named actions are resolved by scanning the provider's categories in list order, skipping
 * disabled ones, and asking the first action with a matching ID for its value. Buttons are that
 * value compared against a threshold, and pointer queries pass straight through to the provider.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManager {
    private static InputProvider inputProvider;

    public static bool MobileInput => false;

    /// <summary>
    /// The desktop provider is the only one created here, and MobileInput is a constant false, so
    /// mobile bindings are never selected by this class.
    /// </summary>
    static InputManager() {
        inputProvider = new InputProviderDesktop();

        UnityEventsUtil.BindUpdate(OnUpdate);
    }

    private static void OnUpdate() {
        inputProvider.OnUpdate();
    }

    /// <summary>
    /// Only the first enabled action with this ID is read, even if its value is 0, so a duplicate
    /// ID in a later category is shadowed. The value must exceed 0.1: a scroll axis of 0.05 is not
    /// a press, a key reading 1 is.
    /// </summary>
    public static bool GetButton(InputActionID action) {
        foreach (InputCategory category in inputProvider.categories) {
            if (!category.enabled) {
                continue;
            }

            foreach (InputAction inputAction in category.inputs) {
                if (inputAction.inputAction == action) {
                    return inputAction.GetAxisValue() > 0.1f;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same lookup as GetButton but returns the raw value, or 0 when no enabled category binds the
    /// action.
    /// </summary>
    public static float GetAxis(InputActionID action) {
        foreach (InputCategory category in inputProvider.categories) {
            if (!category.enabled) {
                continue;
            }

            foreach (InputAction inputAction in category.inputs) {
                if (inputAction.inputAction == action) {
                    return inputAction.GetAxisValue();
                }
            }
        }

        return 0f;
    }

    /// <summary>
    /// Every category with this ID is changed, not just the first; the error is logged only when
    /// none match.
    /// </summary>
    public static void SetCategoryEnabled(InputCategoryID categoryID, bool enabled) {
        bool foundCategory = false;
        foreach (InputCategory category in inputProvider.categories) {
            if (category.categoryID != categoryID) {
                continue;
            }

            foundCategory = true;
            category.enabled = enabled;
        }

        if (!foundCategory) {
            Debug.LogError("InputManager: Category does not exist: " + categoryID);
        }
    }

    public static Vector3 MousePosition => inputProvider.GetMousePosition();
    public static bool Down => inputProvider.GetMouseDown();
    public static bool Up => inputProvider.GetMouseUp();
    public static bool Dragging => inputProvider.GetMouseHold();
}

public abstract class InputProvider {
    public List<InputCategory> categories = new List<InputCategory>();

    public abstract void OnUpdate();

    public abstract Vector3 GetMousePosition();
    public abstract bool GetMouseDown();
    public abstract bool GetMouseUp();
    public abstract bool GetMouseHold();
}

public class InputCategory {
    public InputCategoryID categoryID;
    public bool enabled = true;
    public List<InputAction> inputs = new List<InputAction>();

    public InputCategory(InputCategoryID category) {
        this.categoryID = category;
    }
}

public class InputAction {
    public InputActionID inputAction;
    public System.Func<float> valueHandler;

    public InputAction(InputActionID inputAction, System.Func<float> valueHandler) {
        this.inputAction = inputAction;
        this.valueHandler = valueHandler;
    }

    /// <summary>
    /// A null handler reads as 0, so an action can be declared without a source.
    /// </summary>
    public float GetAxisValue() {
        return (valueHandler == null) ? 0f : valueHandler();
    }
}
