/*
 * Sets the named Animator bool to true on the owner's animation controller.
 */
using UnityEngine;

public class PlayBoolAnimation : Action
{
    [SerializeField] string name;
    public override void Act(FiniteStateMachine fsm)
    {
        fsm.animationController.animator.SetBool(name, true);
    }
}
