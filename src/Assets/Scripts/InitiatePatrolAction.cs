/*
 * Asks the machine's navigation agent controller to move to its nearest waypoint.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/IniciatePatrol")]

public class InitiatePatrolAction : Action
{
    public override void Act(FiniteStateMachine fsm)
    {
        fsm.GetAgent().MoveToNearestWaypoint();
    }
}
