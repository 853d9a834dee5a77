/*
 * Passes when a child ILookAround component exists and its isObserving value equals the target's
 * GameObject.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/Look Around")]

public class LookAroundCondition : Condition
{
    protected override bool Test(FiniteStateMachine fsm)
    {
		ILookAround lookAround = fsm.GetComponentInChildren<ILookAround>();
		return (lookAround != null) && (lookAround.isObserving == fsm.target.gameObject);
    }
}
