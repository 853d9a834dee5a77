/*
 * Delegates each call to the navigation agent controller's MoveToWaypoint.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Patrol")]
public class PatrolAction : Action
{
    public override void Act(FiniteStateMachine fsm)
    {
        fsm.GetAgent().MoveToWaypoint();
    }
}
