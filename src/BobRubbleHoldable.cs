/*
 * Lets a piece of rubble be picked up, carried and dropped. The body stays kinematic except
 * between a drop and the moment physics puts it to sleep. OnHoldStart parents it to the holder and
 * slides it to the holder's origin, OnHoldEnd unparents it and hands it to physics, and Update
 * freezes it again once it settles. The highlight callbacks map interaction states to
 * SelectHighlighter modes, and the first collision after each drop plays dropSound once.
 */
using System.Collections;
using UnityEngine;

public class BobRubbleHoldable : MonoBehaviour, IMemoHoldable
{
    [SerializeField]
    private Rigidbody attachedRigidbody;
    [SerializeField]
    private AudioClip dropSound;

    /// <summary>
    /// Optional point returned by GetTravelPosition; when it is unset, the object's own position is
    /// used.
    /// </summary>
    private Transform travelPoint;
    private bool interactionInProgress;
    /// <summary>
    /// Cleared on each drop so that only the first collision after it plays a sound.
    /// </summary>
    private bool playedDropSoundOnce;

    private void Start()
    {
        attachedRigidbody.isKinematic = true;
    }

    public Vector3 GetTravelPosition()
    {
        if (travelPoint != null)
        {
            return travelPoint.position;
        }

        return transform.position;
    }

    public Vector3 GetCenter()
    {
        return transform.position;
    }

    /// <summary>
    /// The highlight callbacks do nothing when no SelectHighlighter is on this object.
    /// </summary>
    public virtual void OnHighlightForInteract()
    {
        SelectHighlighter target = GetComponent<SelectHighlighter>();
        if (target != null)
        {
            target.SetHighlights(HighlightType.InteractTarget);
        }
    }

    public virtual void OnUnHighlightForInteract()
    {
        SelectHighlighter target = GetComponent<SelectHighlighter>();
        if (target != null)
        {
            target.SetHighlights(HighlightType.Off);
        }
    }

    public void OnSelect()
    {
        SelectHighlighter target = GetComponent<SelectHighlighter>();
        if (target != null)
        {
            target.SetHighlights(HighlightType.Normal);
        }
    }

    public void OnUnselect()
    {
        SelectHighlighter target = GetComponent<SelectHighlighter>();
        if (target != null)
        {
            target.SetHighlights(HighlightType.Off);
        }
    }

    public void ForceUnselectable()
    {

    }

    public GameObject AttachedGameObject
    {
        get
        {
            return gameObject;
        }
    }

    /// <summary>
    /// Rubble reports itself unselectable in every mode.
    /// </summary>
    public bool CanBeSelected(SelectionModeFlags mode)
    {
        return false;
    }

    public bool InteractionInProgress
    {
        get
        {
            return interactionInProgress;
        }

        set
        {
            interactionInProgress = value;
        }
    }

    public void OnHoverEnter()
    {

    }

    public void OnHoverLeave()
    {

    }

    public void OnHoldStart(Transform parent)
    {
        transform.parent = parent;
        // A body dropped earlier may still be awake; held rubble is moved by the holder, not physics.
        attachedRigidbody.isKinematic = true;

        StartCoroutine(MoveToTransformRoutine(parent));
    }

    /// <summary>
    /// Eases local position and rotation from their values at pickup to the parent's origin over
    /// 0.15 s. Example: 0.075 s in, linear is 0.5, so the rubble is halfway there; Clamp01 keeps
    /// the last frame from overshooting.
    /// </summary>
    private IEnumerator MoveToTransformRoutine(Transform parent)
    {
        float duration = 0.15f;
        float timer = 0.0f;

        Transform thisTransform = transform;
        Vector3 startPos = thisTransform.localPosition;
        Quaternion startRot = thisTransform.localRotation;

        while (timer < duration)
        {
            timer += Time.deltaTime;
            float linear = Mathf.Clamp01(timer / duration);

            thisTransform.localPosition = Vector3.Lerp(startPos, Vector3.zero, linear);
            thisTransform.localRotation = Quaternion.Lerp(startRot, Quaternion.identity, linear);

            yield return null;
        }

        thisTransform.localPosition = Vector3.zero;
        thisTransform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Once a dropped body comes to rest, it is made kinematic again so it stays put and is no
    /// longer simulated.
    /// </summary>
    private void Update()
    {
        if (attachedRigidbody != null)
        {
            if (attachedRigidbody.isKinematic == false)
            {
                if (attachedRigidbody.IsSleeping() == true)
                {
                    attachedRigidbody.isKinematic = true;
                }
            }
        }
    }

    public void OnHoldEnd()
    {
        // A slide to the holder still running would keep moving the rubble after the release.
        StopAllCoroutines();
        transform.parent = null;
        attachedRigidbody.isKinematic = false;

        // Re-arms the drop sound for the next collision.
        playedDropSoundOnce = false;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (playedDropSoundOnce == false)
        {
            playedDropSoundOnce = true;

            SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, dropSound, transform.position);
        }
    }
}
