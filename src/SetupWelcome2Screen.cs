/*
 * Shows the second welcome stage. Entering activates its object and has SetupSequence type the
 * localized setup_welcomeheader2 header, and exiting hides it. Navigation stays as SetupSequence
 * sets it.
 */
using UnityEngine;

public class SetupWelcome2Screen : MonoBehaviour, SetupSequence.ISetupSequenceState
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
        setupSequence.ChangeHeaderLocalized("setup_welcomeheader2");
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
        gameObject.SetActive(false);
    }

    public SetupSequence.SetupStateType StateType => SetupSequence.SetupStateType.Welcome2;
}
