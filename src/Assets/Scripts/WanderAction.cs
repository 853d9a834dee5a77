/*
 * Whenever the agent reaches its destination, picks a random point within wanderingRange of
 * EnemyWanderingValues.basePosition on the horizontal plane and sends the agent there.
 */
using UnityEngine;

public class WanderAction : Action
{
    public float wanderingRange;
    public override void Act(FiniteStateMachine fsm)
    {
        if (fsm.GetAgent().IsAtDestination()) {
            Vector2 offset = Random.insideUnitCircle * wanderingRange;
            fsm.GetAgent().SetDestination(fsm.GetComponent<EnemyWanderingValues>().basePosition + new Vector3(offset.x, 0, offset.y));
        }
    }
}
