/*
 * Gives callers one place to reach the memo's parts. Each part is looked up on first access and
 * cached in a private field. Most lookups search the object and its children. PathFinder uses
 * FindComponent, HoloPlan filters by the name HoloPlanRenderer, and HandAttachPointRight searches
 * child transforms by name. The null check runs on every access, so a failed lookup is tried again
 * on each later call. A destroyed component also compares equal to null in Unity, so it is looked
 * up again too.
 */
using UnityEngine;

public class MemoNode : MonoBehaviour
{
    private MemoPathFinder pathFinder;
    public MemoPathFinder PathFinder
    {
        get
        {
            if (pathFinder == null)
            {
                pathFinder = gameObject.FindComponent<MemoPathFinder>();
            }

            return pathFinder;
        }
    }

    private MemoDisplayAnimator displayAnimator;
    public MemoDisplayAnimator DisplayAnimator
    {
        get
        {
            if (displayAnimator == null)
            {
                displayAnimator = gameObject.FindComponentInChildren<MemoDisplayAnimator>();
            }

            return displayAnimator;
        }
    }

    private MemoAnimationEventReceiver animationEventReceiver;
    public MemoAnimationEventReceiver AnimationEventReceiver
    {
        get
        {
            if (animationEventReceiver == null)
            {
                animationEventReceiver = gameObject.FindComponentInChildren<MemoAnimationEventReceiver>();
            }

            return animationEventReceiver;
        }
    }

    private Animator animator;
    public Animator Animator
    {
        get
        {
            if (animator == null)
            {
                // Returns whichever Animator the search finds first in the hierarchy. Other
                // animators on the node are not reachable through this property.
                animator = gameObject.FindComponentInChildren<Animator>();
            }

            return animator;
        }
    }
    private MemoFloat memoFloat;
    public MemoFloat MemoFloat
    {
        get
        {
            if (memoFloat == null)
                memoFloat = gameObject.FindComponentInChildren<MemoFloat>();
            return memoFloat;
        }
    }
    private MemoSound memoSound;
    public MemoSound MemoSound
    {
        get
        {
            if (memoSound == null)
                memoSound = gameObject.FindComponentInChildren<MemoSound>();
            return memoSound;
        }
    }
    private MemoEnvironmentInteraction environmentInteraction;
    public MemoEnvironmentInteraction EnvironmentInteraction
    {
        get
        {
            if (environmentInteraction == null)
                environmentInteraction = gameObject.FindComponentInChildren<MemoEnvironmentInteraction>();
            return environmentInteraction;
        }
    }

    private MemoSelectable selectable;
    public MemoSelectable Selectable
    {
        get
        {
            // Unity's GetComponentInChildren with no arguments skips inactive children, so a
            // MemoSelectable on an inactive child is not found.
            if (selectable == null)
                selectable = gameObject.GetComponentInChildren<MemoSelectable>();
            return selectable;
        }
    }

    private SpriteRenderer holoPlan;
    public SpriteRenderer HoloPlan
    {
        get
        {
            if (holoPlan == null)
            {
                holoPlan = gameObject.FindComponentInChildren<SpriteRenderer>(true, "HoloPlanRenderer");
            }

            return holoPlan;
        }
    }

    private Transform handAttachPointRight;
    public Transform HandAttachPointRight
    {
        get
        {
            if (handAttachPointRight == null)
            {
                // Searched by exact name. If no child has that name, the field stays null and the
                // search runs again on the next access.
                handAttachPointRight = transform.FindChildRecursively("HandAttachPointRight");
            }

            return handAttachPointRight;
        }
    }

    private CharacterTalkBubble talkBubble;
    public CharacterTalkBubble TalkBubble
    {
        get
        {
            if (talkBubble == null)
            {
                talkBubble = gameObject.FindComponentInChildren<CharacterTalkBubble>(true);
            }

            return talkBubble;
        }
    }
}
