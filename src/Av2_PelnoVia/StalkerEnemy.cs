/*
 * When this enemy touches a collider tagged Player, it sets the target's mana to zero unless the
 * target's Health reports a parry. It destroys itself in either case. Both references come from
 * the state machine's target at Start.
 */
using UnityEngine;

public class StalkerEnemy : MonoBehaviour
{
    private Mana manascript;
    private FiniteStateMachine fsm;
    // Start is called before the first frame update
    void Start()
    {
        fsm = GetComponent<FiniteStateMachine>();
        manascript = fsm.target.GetComponent<Mana>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.CompareTag("Player"))
        {
            if(!fsm.target.GetComponent<Health>().parry)
            {
                manascript.mana = 0;
            }
            Destroy(this.gameObject);
        }
    }
}
