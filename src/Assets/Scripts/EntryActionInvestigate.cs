/*
 * Entry action that logs the target's position and sends the navigation agent there once, at that
 * moment.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Investigate Entry Action")]
public class EntryActionInvestigate : Action
{
    public override void Act(FiniteStateMachine fsm)
    {
        Debug.Log("Player At: " + fsm.target.transform.position.ToString());
        fsm.GetAgent().SetDestination(fsm.target.transform.position);
    }
}
