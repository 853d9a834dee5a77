/*
 * Regenerates the owner's Health toward 100 at regenerationRate per second and clears the escaping
 * flag that RunAwayAction uses.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Recovery")]
public class RecoveryAction : Action
{
    [SerializeField] float regenerationRate;

    public override void Act(FiniteStateMachine fsm)
    {
        if (fsm.booleanDictionary.HasKey("escaping")) {
            fsm.booleanDictionary.SetValue("escaping", false);
        }

        // Caches Health in the machine's component store on the first call.
        if (!fsm.monoDictionary.HasKey("hp")) {
            fsm.monoDictionary.SetValue("hp", fsm.GetComponent<Health>());
        }
        // Below 100, adds rate times frame time and marks regenerating. At 100 or above, sets hp
        // to exactly 100.
        if ((fsm.monoDictionary.GetValue("hp", null) as Health).hp < 100) {
            (fsm.monoDictionary.GetValue("hp", null) as Health).hp += regenerationRate * Time.deltaTime;
            (fsm.monoDictionary.GetValue("hp", null) as Health).regenerating = true;
        } else {
            (fsm.monoDictionary.GetValue("hp", null) as Health).hp = 100;
        }
    }
}
