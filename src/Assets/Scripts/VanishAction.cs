/*
 * Destroys the owner's game object when it has a StalkerEnemy component; otherwise does nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Vanish")]
public class VanishAction : Action
{
    public override void Act(FiniteStateMachine fsm)
    {
        fsm.TryGetComponent<StalkerEnemy>(out StalkerEnemy stalkerEnemy);
        if (stalkerEnemy) Destroy(stalkerEnemy.gameObject);
    }
}
