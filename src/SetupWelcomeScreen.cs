/*
 * Shows the first welcome stage, registered under Welcome1. Entering activates its object and has
 * SetupSequence type the localized setup_welcomeheader header, and exiting hides it again.
 */
using UnityEngine;

public class SetupWelcomeScreen : MonoBehaviour, SetupSequence.ISetupSequenceState
{
    private SetupSequence setupSequence;

    public void OnStateInitialize(SetupSequence setupSequence)
    {
        gameObject.SetActive(false);
        this.setupSequence = setupSequence;
    }

    public void OnStateEnter()
    {
        gameObject.SetActive(true);
        setupSequence.ChangeHeaderLocalized("setup_welcomeheader");
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
        gameObject.SetActive(false);
    }

    public SetupSequence.SetupStateType StateType => SetupSequence.SetupStateType.Welcome1;
}
