/*
 * Weighted edge to a goal state. It triggers when its condition passes or has none, and its action
 * runs between exit and entry.
 */
using UnityEngine;

public class Transition : ScriptableObject
{
    public int weight;
    public Condition condition;
    public Action action;
    public State goalState;

    public bool IsTriggered(FiniteStateMachine fsm)
    {
        return (condition == null || (condition != null && condition.DoTest(fsm)));
    }

    public State GetTargetState()
    {
        return goalState;
    }
}
