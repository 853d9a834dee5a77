/*
 * Chases the target. It sets a new destination only once the agent reaches its previous one and is
 * still farther than stopDistance.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Move Towards")]
public class MoveTowardsAction : Action
{
    [SerializeField] float stopDistance;

    public override void Act(FiniteStateMachine fsm)
    {
        if (fsm.target != null) {
            if (fsm.GetAgent().IsAtDestination() && Vector3.Distance(fsm.gameObject.transform.position, fsm.target.position) > stopDistance) {
                fsm.GetAgent().SetDestination(fsm.target.position);
            }
        }
    }
}
