/*
 * Calls Stop on the owner's navigation agent controller each time it runs.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Stop")]
public class StopAction : Action
{
    public override void Act(FiniteStateMachine fsm)
    {
        fsm.GetAgent().Stop();           
    }
}
