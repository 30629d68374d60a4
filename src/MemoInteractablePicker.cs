/*
 * Keeps the set of repair targets the Memo can pick and turns their highlight on or off as a
 * group. Registration ignores null and duplicates. Unregistering clears the highlight before
 * removing the item so it is not left lit.
 */
using UnityEngine;
using System.Collections.Generic;

//Highlights interactable objects the Memo can pick (broken equipment)
public class MemoInteractablePicker : SyrotiaSingletonExisting<MemoInteractablePicker>
{
    [SerializeField]
    private AudioClip selectSound;

    public HashSet<IMemoInteractable> brokenEquipmentItems = new HashSet<IMemoInteractable>();

    System.Action<IMemoRepairTarget> selectedBrokenCallback;

    GameStateManager gameStateManager;

    [SimpleInject]
    void Inject(GameStateManager gameStateManager)
    {
        this.gameStateManager = gameStateManager;
    }

    public void RegisterBrokenEquipment(IMemoRepairTarget brokenEquipment)
    {
        if (brokenEquipment == null)
        {
            return;
        }
        if (!brokenEquipmentItems.Contains(brokenEquipment))
        {
            brokenEquipmentItems.Add(brokenEquipment);
        }
    }

    public void UnregisterBrokenEquipment(IMemoRepairTarget brokenEquipment)
    {
        if (brokenEquipment == null)
        {
            return;
        }
        brokenEquipment.OnUnHighlightForInteract();
        brokenEquipmentItems.Remove(brokenEquipment);
    }

    /// <summary>
    /// Turning on highlights only items whose IsBroken is true. Turning off clears the highlight on
    /// every registered item, broken or not. Each element is cast to IMemoRepairTarget by the loop.
    /// </summary>
    public void SetHighlightBrokenEquipment(bool on)
    {
        if (on)
        {
            foreach (IMemoRepairTarget equipment in brokenEquipmentItems)
            {
                if (equipment.IsBroken)
                {
                    equipment.OnHighlightForInteract();
                }
            }
        }
        else
        {
            foreach (IMemoRepairTarget equipment in brokenEquipmentItems)
            {
                equipment.OnUnHighlightForInteract();
            }
        }
    }
}
