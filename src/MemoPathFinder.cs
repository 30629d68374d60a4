/*
 * Wraps a NavMeshAgent to send the memo to a point and report when it arrives. TravelTo sets the
 * destination, stores a callback, and raises onTravelStarted. Update checks the agent every frame.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class MemoPathFinder : MemoComponent
{
    public event Action<Vector3> onTravelStarted;
    public event Action onTravelFinished;

    [SerializeField]
    private NavMeshAgent navMeshAgent;

    private Action destinationreachedCallBack;

    private bool destinationReached;

    public void TravelTo(Vector3 newTargetPosition, Action arriveCallback = null)
    {
        destinationReached = false;
        navMeshAgent.destination = newTargetPosition;
        
        // A new TravelTo replaces the stored callback, so a previous caller's callback will not
        // fire.
        destinationreachedCallBack = arriveCallback;

        if (onTravelStarted != null)
        {
            onTravelStarted(newTargetPosition);
        }
    }

    public bool PathFindingActive
    {
        get
        {
            return navMeshAgent.enabled;
        }
        set
        {
            navMeshAgent.enabled = value;
        }
    }
    void Update()
    {
        // While the agent is disabled, arrival checks pause. A pending trip is checked again once
        // PathFindingActive is set back to true.
        if (navMeshAgent == null || !navMeshAgent.enabled)
        {
            return;
        }

        if (destinationReached)
        {
            return;
        }

        if (!navMeshAgent.pathPending)
        {
            if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
            {
                // Arrival requires no pending path, a remaining distance within the stopping
                // distance, and either no path or almost zero velocity. destinationReached then
                // blocks further notifications until the next TravelTo.
                if (!navMeshAgent.hasPath || Mathf.Approximately(navMeshAgent.velocity.sqrMagnitude, 0f))
                {
                    destinationReached = true;

                    if (destinationreachedCallBack != null)
                    {
                        destinationreachedCallBack();
                    }

                    if (onTravelFinished != null)
                    {
                        onTravelFinished();
                    }
                }
            }
        }
    }
}
