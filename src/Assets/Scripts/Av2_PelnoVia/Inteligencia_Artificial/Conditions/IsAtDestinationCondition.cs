/*
 * Passes only while the "escaping" flag in the boolean dictionary is true and the agent has
 * arrived. A missing flag is created as false.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/Is At Destination Condition")]
public class IsAtDestinationCondition : Condition
{
    protected override bool Test(FiniteStateMachine fsm)
    {
        if(!fsm.booleanDictionary.HasKey("escaping"))
        {
            fsm.booleanDictionary.SetValue("escaping", false);
        }

        return fsm.booleanDictionary.GetValue("escaping") && fsm.GetAgent().IsAtDestination();
    }
}
