/*
 * Combines Triggers flags into one gate. Every AND trigger must be active and at least one OR
 * trigger must be active, and an empty list counts as satisfied.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConditionChecker : MonoBehaviour
{
    [SerializeField] List<Triggers> conditionsAND;
    [SerializeField] List<Triggers> conditionsOR;

    //Check condition
    public bool CheckConditions()
    {
        // Example: with the AND list empty and an OR list holding one inactive and one active
        // trigger, AND() and OR() both return true.
        if(AND() && OR())
        {
            return true;
        }
        return false;
    }

    public bool AND()
    {
        if(conditionsAND.Count > 0)
        {
            foreach(Triggers i in conditionsAND)
            {
                if(!i.active)
                {
                    return false;
                }
            }
            return true;
        }
        return true;
    }

    bool OR()
    {
        if(conditionsOR.Count > 0)
        {
            foreach(Triggers i in conditionsOR)
            {
                if(i.active)
                {
                    return true;
                }
            }
            return false;
        }
        return true;
    }
}
