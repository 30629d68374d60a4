/*
 * Copies the broken flag into an Animator bool after the base class has set the flag and spawned
 * any repair effect; with no Animator only the animation is skipped.
 */
using UnityEngine;

public class MemoRepairTargetAnimated : MemoRepairTarget
{
    public string animatorBrokenKey = "broken";

    public override void SetBroken(bool broken)
    {
        base.SetBroken(broken);

        Animator animator = GetComponent<Animator>();

        if(animator == null)
        {
            Debug.LogError("[" + this + "] Could not find attached Animator.");
            return;
        }

        animator.SetBool(animatorBrokenKey, broken);
    }
}
