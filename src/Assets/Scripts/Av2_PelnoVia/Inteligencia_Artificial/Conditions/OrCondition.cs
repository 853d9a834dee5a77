/*
 * Combines child conditions with a logical OR, testing them in list order and stopping at the
 * first that passes.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/Or Condition")]
public class OrCondition : Condition
{
    public List<Condition> orConditions;

    /// <summary>
    /// A null list, an empty list or a list of only null entries yields false, because null entries
    /// are skipped.
    /// </summary>
    protected override bool Test(FiniteStateMachine fsm)
    {
        if (orConditions != null)
        {
            foreach (Condition c in orConditions)
            {
                if (c != null)
                {
                    if (c.DoTest(fsm))
                        return true;
                }
            }
        }
        return false;
    }
}
