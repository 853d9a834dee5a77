/*
 * Condition that holds only when every listed sub-condition passes, each run through DoTest so its
 * own negate flag applies.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/And Condition")]
public class AndCondition : Condition
{
    public List<Condition> andConditions;
    protected override bool Test(FiniteStateMachine fsm)
    {
        // Starts false, so a null or empty list yields false.
        bool toReturn = false;
        if (andConditions != null)
        {
            foreach (Condition c in andConditions)
            {
                // A null entry counts as failing, and the loop stops at the first failure.
                toReturn = c != null && c.DoTest(fsm);
                if (!toReturn)
                {
                    //Not all accomplish
                    break;
                }
            }
        }
        return toReturn;
    }    
}
