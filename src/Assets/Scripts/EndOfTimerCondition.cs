/*
 * Passes once a named float-store timer reaches zero or below, and then resets that timer to time.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/End Timer Condition")]
public class EndOfTimerCondition : Condition
{
    [SerializeField] string timerName;
    [SerializeField] float time;

    protected override bool Test(FiniteStateMachine fsm)
    {  
        // A timer that was never created never passes.
        if (fsm.floatDictionary.HasKey(timerName)) {
            if (fsm.floatDictionary.GetValue(timerName, 0) <= 0) {
                fsm.floatDictionary.SetValue(timerName, time);
                return true;
            }
            return false;
        } 
        return false;
    }
}
