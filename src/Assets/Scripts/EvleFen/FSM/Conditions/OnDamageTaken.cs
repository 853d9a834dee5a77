/*
 * Passes once per hit: when the target is closer than distance and Health.gotHit is set, it clears
 * gotHit and returns true. Later tests then fail until another hit sets the flag again.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/On Damage Taken")]
public class OnDamageTaken : Condition
{
    [SerializeField]
    private float distance;
    protected override bool Test(FiniteStateMachine fsm)
    {
        if (!fsm.monoDictionary.HasKey("hp"))
        {
            fsm.monoDictionary.SetValue("hp", fsm.GetComponent<Health>());
        }
        if (Vector3.Distance(fsm.transform.position, fsm.target.transform.position) < distance && (fsm.monoDictionary.GetValue("hp") as Health).gotHit)
        {
            (fsm.monoDictionary.GetValue("hp") as Health).gotHit = false;
            return true;
        }
        return false;

    }
}
