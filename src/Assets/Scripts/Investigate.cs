/*
 * Counts down a named float-store timer only while the agent is at its destination, and sets the
 * Animator's Idle flag then.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Investigate")]
public class Investigate : Action
{
    [SerializeField] string timerName;
    [SerializeField] float time;
    public override void Act(FiniteStateMachine fsm)
    {
        // The timer starts at time on the first call. EndOfTimerCondition with the same name can
        // detect when it reaches zero.
        if (!fsm.floatDictionary.HasKey(timerName)) {
            fsm.floatDictionary.SetValue(timerName, time);
        }
        if (fsm.GetAgent().IsAtDestination()) {
            Debug.Log(fsm.animationController.animator);
            fsm.floatDictionary.SetValue(timerName, fsm.floatDictionary.GetValue(timerName, 0) - Time.deltaTime);
            fsm.animationController.animator.SetBool("Idle", true);
        }
    }
}
