/*
 * Ranged action that counts down 'shootCoolDown' in the machine's float store. At zero, it spawns
 * a bullet ahead of the owner moving along its forward, then turns the owner toward the target.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Attack Ranged Enemy")]
public class AttackRanged : Action
{
    [SerializeField] GameObject bulletPrefab;
    [SerializeField] float bulletVelocity;
    [SerializeField] float coolDown;
    [SerializeField] float offSet;
    

    public override void Act(FiniteStateMachine fsm)
    {
        // Creating the key at 0 makes the first call fire immediately.
        if (!fsm.floatDictionary.HasKey("shootCoolDown")) {
            fsm.floatDictionary.SetValue("shootCoolDown", 0);
        }
        if (fsm.floatDictionary.GetValue("shootCoolDown", 0) > 0) {
            fsm.floatDictionary.SetValue("shootCoolDown", fsm.floatDictionary.GetValue("shootCoolDown", 0) - Time.deltaTime);
        }
        else {

            fsm.floatDictionary.SetValue("shootCoolDown", coolDown);

            // The bullet uses the owner's forward from before this call's LookAt.
            GameObject bullet = Instantiate(bulletPrefab, fsm.transform.position + fsm.transform.forward * offSet, Quaternion.identity);
            Rigidbody bulletRigidBody = bullet.GetComponent<Rigidbody>();
            bulletRigidBody.velocity = bulletVelocity * fsm.transform.forward;

            
        }
        // This runs on every call, firing or not, and needs a target.
        fsm.transform.LookAt(fsm.target.transform);
    }

}
