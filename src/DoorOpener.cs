/*
 * Opens a door while any door user is inside its trigger, and shows a blocker once the door has
 * been shut for a while. The trigger callbacks count IDoorUser colliders. Each frame, Update turns
 * that count, the broken flag and the force-close flag into animator parameters and the blocker's
 * state. Force-close overrides both open and broken.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorOpener : MonoBehaviour
{
    public bool broken;

    [SerializeField]
    private Animator animator;
    [SerializeField]
    private GameObject blocker;
    [SerializeField]
    private List<AudioClip> allClips;

    private int openKeyHash = -1;
    private int brokenKeyHash = -1;
    private float closeTimer;
    private float blockerActivateDelay = 2f;
    /// <summary>
    /// Counts colliders, not users: a user with two colliders in the trigger adds 2.
    /// </summary>
    private int userCount;

    private bool forceClose;

    private void Awake() 
    {
        openKeyHash = Animator.StringToHash("open");
        brokenKeyHash = Animator.StringToHash("broken");
        // The blocker starts active; the first Update turns it off, because closeTimer starts at
        // 0.
        blocker.gameObject.SetActive(true);
    }

    private void Update()
    {
        bool isOpen = userCount > 0;
        bool isBroken = broken;

        if(isBroken)
        {
            isOpen = false;
        }

        if(forceClose)
        {
            isOpen = false;
            isBroken = false;
        }

        animator.SetBool(openKeyHash, isOpen);
        animator.SetBool(brokenKeyHash, isBroken);
        bool enableBlocker = false;
        // Tests the broken field, not isBroken, so a broken door keeps its blocker off even while
        // force-closed.
        if(!isOpen && !broken)
        {
            // Example: once the door has been shut for about 2 s, closeTimer passes 2 and
            // enableBlocker stays true from then on; opening or breaking the door resets the wait.
            if(closeTimer <= blockerActivateDelay)
            {
                closeTimer += Time.deltaTime;
            }
            else
            {
                enableBlocker = true;
            }
        }
        else
        {
            closeTimer = 0f;
        }

        if (blocker.activeSelf != enableBlocker)
        {
            blocker.SetActive(enableBlocker);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other != null)
        {
            IDoorUser user = other.GetComponentInParent<IDoorUser>();
            if(user != null)
            {
                userCount++;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other != null)
        {
            IDoorUser user = other.GetComponentInParent<IDoorUser>();
            if (user != null)
            {
                userCount--;
                // Keeps the count at zero if exits outnumber enters.
                if(userCount < 0)
                {
                    userCount = 0;
                }
            }
        }
    }

    public void SetForceClose(bool forceClose)
    {
        this.forceClose = forceClose;
    }

    private void PlaySound(string clipName)
    {
        if(allClips == null || string.IsNullOrEmpty(clipName))
        {
            return;
        }

        foreach(AudioClip clip in allClips)
        {
            if(clip.name == clipName)
            {
                SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, clip, transform.position);
                break;
            }
        }
    }
}
