/*
 * Melee controller whose Attack faces the target, stops the rigidbody and damages the target's
 * Health if a forward ray hits anything within the target distance.
 */
using UnityEngine;

public class MeleeAnimationController : AnimationController
{

    Health hp;

    [SerializeField] float damage;

    void Start()
    {

        // Health is cached once, from the target set at Start.
        hp = fsm.target.GetComponent<Health>();

    }

    public void Attack() {
        if (fsm.target != null) {
            
            fsm.transform.LookAt(fsm.target.transform.position);
            fsm.rb.velocity = Vector3.zero;
            RaycastHit ray;

            if (Physics.Raycast(fsm.transform.position, fsm.transform.forward, out ray, Vector3.Distance(fsm.transform.position, fsm.target.transform.position))) {
                // Damage goes to the cached Health, whichever collider the ray hit.
                hp.LooseHp(damage, fsm.transform.forward);
            }

        }
    }
}
