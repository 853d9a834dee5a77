/*
 * Turns the owner toward the navigation agent's current target point, using the owner's own height
 * so it turns without tilting.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Look At2")]
public class LookAt2 : Action
{
    [SerializeField] Transform target;
    public override void Act(FiniteStateMachine fsm)
    {
        fsm.transform.LookAt(new Vector3(fsm.GetAgent().currentTarget.x, fsm.transform.position.y, fsm.GetAgent().currentTarget.z));
    }

}
