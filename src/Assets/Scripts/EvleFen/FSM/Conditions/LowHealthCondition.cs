/*
 * Passes when hp on the agent's Health component is below lowhpvalue. That component is cached in
 * monoDictionary under "hp" on first use.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/LowHealthCondition")]
public class LowHealthCondition : Condition
{
    [SerializeField]
    private float lowhpvalue;
    protected override bool Test(FiniteStateMachine fsm)
    {
        if (!fsm.monoDictionary.HasKey("hp"))
        {
            fsm.monoDictionary.SetValue("hp", fsm.GetComponent<Health>());
        }

        return (fsm.monoDictionary.GetValue("hp") as Health).hp < lowhpvalue;
    }
}
