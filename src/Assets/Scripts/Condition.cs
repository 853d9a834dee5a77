/*
 * Base for condition assets. Callers use DoTest, which runs the subclass Test and inverts it when
 * negate is set.
 */
using UnityEngine;

public abstract class Condition : ScriptableObject
{
    public bool negate;
    protected abstract bool Test(FiniteStateMachine fsm);
    public bool DoTest(FiniteStateMachine fsm)
    {
        if (negate)
        {
            return !Test(fsm);
        }
        else
        {
            return Test(fsm);
        }
    }
}
