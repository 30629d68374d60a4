/*
 * Shows the mission stage. Entering activates its object and has SetupSequence type the localized
 * setup_missionheader header, and exiting hides the object again. The navigation buttons stay as
 * SetupSequence sets them.
 */
using UnityEngine;

public class SetupMissionScreen : MonoBehaviour, SetupSequence.ISetupSequenceState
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
        setupSequence.ChangeHeaderLocalized("setup_missionheader");
    }

    public void OnStateUpdate()
    {
    }

    public void OnStateExit()
    {
        gameObject.SetActive(false);
    }

    public SetupSequence.SetupStateType StateType => SetupSequence.SetupStateType.Mission;
}
