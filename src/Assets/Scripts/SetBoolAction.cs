/*
 * Sets a named Animator bool to the configured value, writing only when it differs from the
 * current value.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Finite State Machine/Action/Set Boolean Animator Action")]
public class SetBoolAction : Action
{
    [SerializeField] string nameBool;
    [SerializeField] bool condition;
    public override void Act(FiniteStateMachine fsm)
    {
        if (fsm.animationController.animator.GetBool(nameBool) != condition) {
            fsm.animationController.animator.SetBool(nameBool, condition);
        }
    }
}
