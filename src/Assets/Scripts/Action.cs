/*
 * Abstract asset type whose Act runs one behaviour step against a state machine.
 */
using UnityEngine;

public abstract class Action : ScriptableObject
{
    public abstract void Act(FiniteStateMachine fsm);
}
