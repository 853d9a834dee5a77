/*
 * Wraps the NavMeshAgent on this object so state machine actions can move to the machine's target,
 * cycle through the waypoints list, or head to the nearest waypoint. Every move goes through
 * SetDestination, which issues a new path only once the agent has arrived. Callers can therefore
 * invoke these methods every frame without cutting a path short. The round-robin position in
 * waypoints is kept in index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NavMeshAgentController : MonoBehaviour
{

	NavMeshAgent agent;
	FiniteStateMachine fsm;
	public List<Waypoint> waypoints;
	public Vector3 currentTarget;

	int index = 0;

	void Awake()
	{
		fsm = GetComponent<FiniteStateMachine>();
		agent = GetComponent<NavMeshAgent>();
	}

	/// <summary>
	/// While the agent is still travelling, this returns false and keeps the current path.
	/// Otherwise it clears the old path and starts the new one.
	/// </summary>
	public bool SetDestination(Vector3 position)
	{
		if (agent.IsAtDestination())
		{
			Stop();
			agent.isStopped = false;
			currentTarget = position;
			return agent.SetDestination(position);
		}
		return false;

	}

	public void Stop()
	{
		agent.isStopped = true;
        agent.ResetPath();
	}

	public bool IsStopped()
	{
		return agent.isStopped;
	}

	public bool MoveToTarget()
	{
		return SetDestination(fsm.target.position);
	}

	/// <summary>
	/// The index wraps to 0 after the last entry, so with 3 waypoints the visiting order is 0, 1,
	/// 2, 0.
	/// </summary>
	public void MoveToWaypoint()
	{
		if (IsAtDestination())
		{
			SetDestination(waypoints[index].transform.position);
			index++;
			if (index >= waypoints.Count)
			{
				index = 0;
			}
		}
	}

    public void MoveToNearestWaypoint()
    {
        Waypoint nearest = GetNearestWaypoint();
        if (nearest != null && IsAtDestination())
        {
            SetDestination(nearest.transform.position);
        }
    }

    /// <summary>
    /// Returns null for an empty list. Otherwise it returns the waypoint closest to this object.
    /// </summary>
    public Waypoint GetNearestWaypoint()
    {
        if(waypoints.Count > 0)
        {
            Waypoint nearest = waypoints[0];
            float distanceToNearest = float.MaxValue;

            foreach(Waypoint w in waypoints)
            {
                float currentDistance = Vector3.Distance(w.transform.position, this.transform.position);
                if (currentDistance < distanceToNearest)
                {
                    nearest = w;
                    distanceToNearest = currentDistance;
                }
            }

            return nearest;
        }

        return null;
    }

	public bool IsAtDestination()
	{
		return agent.IsAtDestination();
	}

}
