/*
 * Melee action that waits out a cooldown kept in the machine's float store. When the cooldown is
 * over, it faces the target, stops the rigidbody and damages any Health that a forward ray hits.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/AttackMelee")]
public class AttackAction : Action
{

    [SerializeField] float damage;
    [SerializeField] float distance;
    
    [SerializeField] float timerTotal;

    RaycastHit ray;

    Health hp;

    public override void Act(FiniteStateMachine fsm)
    {
        // A missing 'coolDown' reads as 0, so the first call attacks. While the value is positive,
        // each call only subtracts frame time.
        if (fsm.floatDictionary.GetValue("coolDown", 0) > 0) {
            fsm.floatDictionary.SetValue("coolDown", fsm.floatDictionary.GetValue("coolDown", 0) - Time.deltaTime);

            return;
        }
        if (fsm.target != null) {
            
            fsm.transform.LookAt(fsm.target.transform.position);
            fsm.rb.velocity = Vector3.zero;

            // The ray is as long as the distance to the target.
            if (Physics.Raycast(fsm.transform.position, fsm.transform.forward, out ray, Vector3.Distance(fsm.transform.position, fsm.target.transform.position))) {
                if (ray.collider.gameObject.TryGetComponent<Health>(out hp)) {
                    hp.LooseHp(damage, fsm.transform.forward);
                }
            }

            // The cooldown restarts even when nothing was hit.
            fsm.floatDictionary.SetValue("coolDown", timerTotal);
        }
    }

}
