/*
 * Counts an agent as arrived when no path is pending, it is within stopping distance, and it
 * either has no path or is motionless.
 */
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshAgentExtension
{
	public static bool IsAtDestination(this NavMeshAgent a)
	{
		if(!a.pathPending)
		{
			if(a.remainingDistance <= a.stoppingDistance)
			{
				if(!a.hasPath || a.velocity.sqrMagnitude == 0)
				{
					return true;
				}
			}
		}
		return false;
	}
}
