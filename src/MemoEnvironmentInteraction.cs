/*
 * Queues animated actions for a Memo character and runs them one at a time from Update. Public
 * methods such as Repair and PickUp add short chains of private MemoAction objects to
 * interactionQueue. Update starts the front action with OnInteractionStart and calls
 * OnInteractionUpdate each frame. When IsDone turns true it calls OnInteractionEnd and starts the
 * next action. Most actions do their work in coroutines started on this component and set a done
 * flag when they finish. CurrentHolding is shared state: pick-up and drop actions check it when
 * they start and write it when they complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MemoEnvironmentInteraction : MemoComponent
{
    /// <summary>
    /// Base class for queued steps. IsDone is checked after each OnInteractionUpdate, so an action
    /// whose IsDone never turns true blocks every action queued behind it. manager gives actions
    /// the Node, coroutine hosting and CurrentHolding.
    /// </summary>
    private abstract class MemoAction
    {
        protected MemoEnvironmentInteraction manager;
        public abstract bool IsDone { get ; }
        public virtual void OnInteractionStart() {}
        public virtual void OnInteractionUpdate() {}
        public virtual void OnInteractionEnd() {}
        public MemoAction(MemoEnvironmentInteraction manager)
        {
            this.manager = manager;
        }
    }

    /// <summary>
    /// Sets the interactable's InteractionInProgress flag when it starts and reports done at once,
    /// so it only marks a point in the chain. The next action starts on the following frame's
    /// Update. A null interactable is skipped without error.
    /// </summary>
    private class SetInteractionAction : MemoAction
    {
        IMemoInteractable interactable;
        bool interactionOngoing;
        public override bool IsDone => true;
        public SetInteractionAction(MemoEnvironmentInteraction manager, IMemoInteractable interactable, bool interactionOngoing) : base(manager)
        {
            this.interactable = interactable;
            this.interactionOngoing = interactionOngoing;
        }
        public override void OnInteractionStart()
        {
            if (interactable != null)
            {
                interactable.InteractionInProgress = interactionOngoing;
            }
        }
    }

    /// <summary>
    /// Turns the Memo's root to face a point. When yAxisOnly is false it also tilts the float root.
    /// done is set only at the very end of LookRoutine, so the next queued action waits for the
    /// whole turn and tilt.
    /// </summary>
    private class LookAtAction : MemoAction
    {
        bool done = false;
        Vector3 lookPosition = Vector3.zero;
        bool yAxisOnly = true;
        Transform lookAtTransform = null;
        public LookAtAction(MemoEnvironmentInteraction manager, Vector3 point, bool yAxisOnly = true) : base(manager)
        {
            lookPosition = point;
            this.yAxisOnly = yAxisOnly;
        }
        public LookAtAction(MemoEnvironmentInteraction manager, Transform lookAtTransform, bool yAxisOnly = true) : base(manager)
        {
            this.lookAtTransform = lookAtTransform;
            this.yAxisOnly = yAxisOnly;
        }
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            // A Transform target is read once here, and later movement of that Transform is not
            // followed.
            if (lookAtTransform != null)
            {
                manager.StartCoroutine(LookRoutine(lookAtTransform.position));
            }
            else
            {
                manager.StartCoroutine(LookRoutine(lookPosition));
            }

        }
        IEnumerator LookRoutine(Vector3 lookPoint)
        {
            Transform root = manager.Node.transform;
            Transform floatRoot = manager.Node.MemoFloat.transform;
            Quaternion currentRotation = root.rotation;
            Quaternion newRotation = Quaternion.LookRotation((lookPoint.ySet(root.position.y) - root.position).normalized, Vector3.up);
            Quaternion floatRotation = Quaternion.LookRotation((lookPoint - floatRoot.position).normalized, Vector3.up);
            float timer = 0.0f;
            float duration = 0.5f;
            // Slerps the root from its starting rotation to the target over 0.5 seconds. t is
            // clamped so a long last frame cannot overshoot. The loop exits before t reaches
            // exactly 1, so the assignment after it snaps to the final rotation.
            while (timer < duration)
            {
                root.rotation = Quaternion.Slerp(currentRotation, newRotation, Mathf.Clamp01(timer / duration));
                timer += Time.deltaTime;
                yield return null;
            }
            root.rotation = newRotation;
            if (!yAxisOnly)
            {
                timer = 0.0f;
                duration = 0.3f;
                // The tilt angle comes from the height difference over the straight-line distance.
                // Example: a target 1 unit above the float root and 2 units away gives Atan2(1,
                // 2), about 26.6 degrees.
                float y = (lookPoint.y - floatRoot.position.y);
                float x = Vector3.Distance(floatRoot.position, lookPoint);
                float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
                // Ramps the float root's local rotation about its X axis from 0 to that angle in
                // 0.3 seconds. It holds for 1 second, then slerps back to identity in another 0.3
                // seconds, so a look with tilt takes about 2.1 seconds in all.
                while (timer < duration)
                {
                    floatRoot.localRotation = Quaternion.AngleAxis(angle * Mathf.Clamp01(timer / duration), Vector3.right);
                    timer += Time.deltaTime;
                    yield return null;
                }
                yield return new WaitForSeconds(1.0f);
                timer = 0.0f;
                Quaternion startRotation = floatRoot.localRotation;
                while (timer < duration)
                {
                    floatRoot.localRotation = Quaternion.Slerp(startRotation, Quaternion.identity, Mathf.Clamp01(timer / duration));
                    timer += Time.deltaTime;
                    yield return null;
                }
                floatRoot.localRotation = Quaternion.identity;
            }

            done = true;
        }
    }

    /// <summary>
    /// Fires the point animation trigger and counts as done after a fixed 1.5 seconds. Turning
    /// toward the point is handled by the LookAtAction that PointAt queues ahead of it.
    /// </summary>
    private class PointAction : MemoAction
    {
        bool done = false;
        Vector3 pointPosition = Vector3.zero;
        public PointAction(MemoEnvironmentInteraction manager, Vector3 point) : base(manager)
        {
            pointPosition = point;
        }
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            manager.StartCoroutine(PointRoutine(pointPosition));
        }
        IEnumerator PointRoutine(Vector3 lookPoint)
        {
            manager.Node.Animator.SetTrigger("point");
            yield return new WaitForSeconds(1.5f);
            done = true;
        }
    }

    /// <summary>
    /// Fires the confused trigger and reports done after a fixed 2.0 seconds, whatever the clip's
    /// own length.
    /// </summary>
    private class LookConfusedAction : MemoAction
    {
        bool done = false;
        public LookConfusedAction(MemoEnvironmentInteraction manager) : base(manager) {}
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            manager.StartCoroutine(ConfusedRoutine());
        }
        IEnumerator ConfusedRoutine()
        {
            manager.Node.Animator.SetTrigger("confused");
            yield return new WaitForSeconds(2.0f);
            done = true;
        }
    }

    /// <summary>
    /// Fires the happy trigger and reports done after a fixed 1.1 seconds.
    /// </summary>
    private class LookHappyAction : MemoAction
    {
        bool done = false;
        public LookHappyAction(MemoEnvironmentInteraction manager) : base(manager) {}
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            manager.StartCoroutine(HappyRoutine());
        }
        IEnumerator HappyRoutine()
        {
            manager.Node.Animator.SetTrigger("happy");
            yield return new WaitForSeconds(1.1f);
            done = true;
        }
    }

    /// <summary>
    /// Finishes through the path finder's arrival callback, so the queue behind it waits until
    /// OnDestinationReached is called.
    /// </summary>
    private class TravelToAction : MemoAction
    {
        bool done = false;
        Vector3 destination = Vector3.zero;
        public TravelToAction(MemoEnvironmentInteraction manager, Vector3 point) : base(manager)
        {
            destination = point;
        }
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            if (!manager.Node.PathFinder.PathFindingActive)
            {
                Debug.LogWarning($"[{this}] Pathfind is not active. Cannot travel.");
                done = true;
            }

            manager.Node.PathFinder.TravelTo(destination, OnDestinationReached);
        }
        void OnDestinationReached()
        {
            done = true;
        }
    }

    /// <summary>
    /// The repair lasts 12 seconds of frame time, added up in OnInteractionUpdate rather than in a
    /// coroutine. The completion branch runs in the same update that makes IsDone true, and Update
    /// then ends the action, so SetBroken(false) is called once. At 60 frames per second that is
    /// about 720 updates.
    /// </summary>
    private class RepairAction : MemoAction
    {
        IMemoRepairTarget repairTarget;
        float repairTimer = 0.0f;
        float repairDuration = 12.0f;
        public RepairAction(MemoEnvironmentInteraction manager, IMemoRepairTarget repairTarget) : base(manager)
        {
            this.repairTarget = repairTarget;
        }
        public override bool IsDone => repairTimer >= repairDuration;
        public override void OnInteractionStart()
        {
            manager.Node.Animator.SetBool("repairing", true);
        }
        public override void OnInteractionUpdate()
        {
            repairTimer += Time.deltaTime;
            if (repairTimer >= repairDuration)
            {
                manager.Node.Animator.SetBool("repairing", false);
                if (repairTarget != null)
                {
                    repairTarget.SetBroken(false);
                }
                else
                {
                    Debug.LogError($"[{this}] Missing repair target!");
                }
            }
        }
    }

    /// <summary>
    /// Refuses to start when the target is null or something is already held. In either case it
    /// logs an error and finishes at once so the queue moves on.
    /// </summary>
    private class PickUpAction : MemoAction
    {
        IMemoHoldable holdable;
        bool done = false;
        public PickUpAction(MemoEnvironmentInteraction manager, IMemoHoldable holdable) : base(manager)
        {
            this.holdable = holdable;
        }
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            if (holdable == null)
            {
                done = true;
                Debug.LogError($"[{this}] Missing holdable target!");
                return;
            }

            if (manager.CurrentHolding != null)
            {
                done = true;
                Debug.LogError($"[{this}] Already holding something!");
                return;
            }

            manager.StartCoroutine(PickUpRoutine());
        }
        /// <summary>
        /// Switches on the small-hold animation and raises the float by 0.4 over a 0.5 second fade.
        /// After 1 second it attaches the holdable to the right hand. CurrentHolding is set only
        /// then, just before done. A second pick-up queued behind this one is therefore rejected,
        /// but during the wait CurrentHolding still reads null.
        /// </summary>
        IEnumerator PickUpRoutine()
        {
            manager.Node.Animator.SetBool("holdingsmall", true);
            manager.Node.MemoFloat.FadeExtraHeight(0.4f, 0.5f);
            yield return new WaitForSeconds(1.0f);
            holdable.OnHoldStart(manager.Node.HandAttachPointRight);
            manager.CurrentHolding = holdable;
            done = true;
        }
    }

    /// <summary>
    /// Reverses the pick-up: clears the hold animation, fades the extra float height back to 0,
    /// calls OnHoldEnd and clears CurrentHolding. All of this runs before the coroutine's first
    /// yield, so the action is done on the frame it starts.
    /// </summary>
    private class DropAction : MemoAction
    {
        bool done = false;
        public DropAction(MemoEnvironmentInteraction manager) : base(manager) {}
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            if (manager.CurrentHolding == null)
            {
                done = true;
                Debug.LogError($"[{this}] Not holding anything!");
                return;
            }

            manager.StartCoroutine(DropRoutine());
        }
        IEnumerator DropRoutine()
        {
            manager.Node.Animator.SetBool("holdingsmall", false);
            manager.Node.MemoFloat.FadeExtraHeight(0.0f, 0.5f);
            manager.CurrentHolding.OnHoldEnd();
            manager.CurrentHolding = null;
            done = true;
            yield break;
        }
    }

        /// <summary>
        /// Fires the shakeno trigger and reports done after 1 second.
        /// </summary>
        private class ShakeNoAction : MemoAction
    {
        bool done = false;
        public ShakeNoAction(MemoEnvironmentInteraction manager) : base(manager) {}
        public override bool IsDone => done;
        public override void OnInteractionStart()
        {
            manager.StartCoroutine(HappyRoutine());
        }
        IEnumerator HappyRoutine()
        {
            manager.Node.Animator.SetTrigger("shakeno");
            yield return new WaitForSeconds(1.0f);
            done = true;
        }
    }

    /// <summary>
    /// The action now running, or null between actions. Only Update assigns it.
    /// </summary>
    private MemoAction currentInteraction;
    /// <summary>
    /// Set by PickUpAction once the object is attached and cleared by DropAction. Both actions
    /// check it when they start.
    /// </summary>
    public IMemoHoldable CurrentHolding { get; set; }
    /// <summary>
    /// First-in, first-out list of pending actions. The public methods append to it and Update
    /// takes from the front.
    /// </summary>
    Queue<MemoAction> interactionQueue = new Queue<MemoAction>();

    /// <summary>
    /// Ends the current action once it is done, then starts the next queued one in the same frame,
    /// so at most one action starts per frame. A null entry is dequeued and ignored, which leaves
    /// the slot empty until the next frame.
    /// </summary>
    void Update()
    {
        if (currentInteraction != null)
        {
            currentInteraction.OnInteractionUpdate();
            if (currentInteraction.IsDone)
            {
                currentInteraction.OnInteractionEnd();
                currentInteraction = null;
            }
        }

        if (currentInteraction == null && interactionQueue.Count > 0)
        {
            currentInteraction = interactionQueue.Dequeue();
            if (currentInteraction != null)
            {
                currentInteraction.OnInteractionStart();
            }
        }
    }

    /// <summary>
    /// True while an action runs or any action waits in the queue. Callers poll it to wait for a
    /// whole chain, as the intro sequence does.
    /// </summary>
    public bool IsDoingAction
    {
        get
        {
            if (currentInteraction != null || interactionQueue.Count > 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The lock is queued, not applied now: the flag changes only when the queue reaches this step.
    /// </summary>
    public void LockForInteraction(IMemoInteractable interactable, bool locked)
    {
        interactionQueue.Enqueue(new SetInteractionAction(this, interactable, locked));
    }

    public void LookAt(Vector3 lookTarget, bool yAxisOnly = true)
    {
        interactionQueue.Enqueue(new LookAtAction(this, lookTarget, yAxisOnly));
    }
    public void LookAt(Transform lookTarget, bool yAxisOnly = true)
    {
        interactionQueue.Enqueue(new LookAtAction(this, lookTarget, yAxisOnly));
    }
    /// <summary>
    /// Queues a look, with yAxisOnly passed through, followed by the point animation.
    /// </summary>
    public void PointAt(Vector3 pointPosition, bool yAxisOnly = true)
    {
        LookAt(pointPosition, yAxisOnly);
        interactionQueue.Enqueue(new PointAction(this, pointPosition));
    }
    /// <summary>
    /// Each of these overloads queues a LookAtAction and then the expression action, so the
    /// expression plays only once the turn and any tilt are complete.
    /// </summary>
    public void LookConfusedAt(Vector3 lookTarget, bool yAxisOnly = true)
    {
        LookAt(lookTarget, yAxisOnly);
        interactionQueue.Enqueue(new LookConfusedAction(this));
    }
    public void LookConfusedAt(Transform lookTarget, bool yAxisOnly = true)
    {
        LookAt(lookTarget, yAxisOnly);
        interactionQueue.Enqueue(new LookConfusedAction(this));
    }
    public void LookHappyAt(Vector3 lookTarget, bool yAxisOnly = true)
    {
        LookAt(lookTarget, yAxisOnly);
        interactionQueue.Enqueue(new LookHappyAction(this));
    }
    public void LookHappyAt(Transform lookTarget, bool yAxisOnly = true)
    {
        LookAt(lookTarget, yAxisOnly);
        interactionQueue.Enqueue(new LookHappyAction(this));
    }
    public void TravelTo(Vector3 destination)
    {
        interactionQueue.Enqueue(new TravelToAction(this, destination));
    }
    /// <summary>
    /// Null targets are rejected before anything is queued. Otherwise it queues, in order: lock,
    /// travel to the target's travel position, look at its center, the 12 second repair, a happy
    /// look toward the main camera, and unlock. The unlock runs only after every earlier step,
    /// including the happy look.
    /// </summary>
    public void Repair(IMemoRepairTarget repairTarget)
    {
        if (repairTarget == null)
        {
            Debug.LogError($"[{this}] Repair target was null!");
            return;
        }

        LockForInteraction(repairTarget, true);
        TravelTo(repairTarget.GetTravelPosition());
        LookAt(repairTarget.GetCenter());
        interactionQueue.Enqueue(new RepairAction(this, repairTarget));
        LookHappyAt(SyrotiaCamera.mainCamera.transform);
        LockForInteraction(repairTarget, false);
    }

    /// <summary>
    /// Queues lock, travel to the holdable's travel position, a look at its center, and the pick-up
    /// itself, in that order.
    /// </summary>
    public void PickUp(IMemoHoldable holdable)
    {
        LockForInteraction(holdable, true);
        TravelTo(holdable.GetTravelPosition());
        LookAt(holdable.GetCenter());
        interactionQueue.Enqueue(new PickUpAction(this, holdable));
    }

    /// <summary>
    /// The drop runs after whatever is already queued. Calling DropHolding right after PickUp
    /// therefore drops the object only once the pick-up has finished.
    /// </summary>
    public void DropHolding()
    {
        interactionQueue.Enqueue(new DropAction(this));
    }

    public void ShakeNo()
    {
        interactionQueue.Enqueue(new ShakeNoAction(this));
    }
}
