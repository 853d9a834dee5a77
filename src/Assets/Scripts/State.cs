/*
 * Data asset grouping a state's entry, per-frame and exit actions with its outgoing transitions.
 * FiniteStateMachine reads them through these getters.
 */
using UnityEngine;

public class State : ScriptableObject
{
    public Action entryAction;
    public Action[] actions;
    public Action exitAction;
    public Transition[] transitions;

    public Transition[] GetTransitions()
    {
        return transitions;
    }
    public Action GetExitAction()
    {
        return exitAction;
    }
    public Action[] GetStateActions()
    {
        return actions;
    }

    public Action GetEntryAction()
    {
        return entryAction;
    }
}
