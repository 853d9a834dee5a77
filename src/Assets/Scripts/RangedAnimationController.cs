/*
 * Ranged animation controller that spawns a bullet toward the target and clears a named Animator
 * bool on request.
 */
using UnityEngine;

public class RangedAnimationController : AnimationController
{
   [SerializeField] GameObject bulletPrefab;
   [SerializeField] float offSet;


   [SerializeField] float bulletVelocity;
   

   public void EndBool(string name) {
    animator.SetBool(name, false);
    animationRunning = false;
   } 

   public void Attack() {
        Debug.Log("Shoot");
        Vector3 direction = fsm.target.transform.position - fsm.transform.position;
        // The spawn offset is the target direction plus half a unit up, times offSet. For example,
        // offSet 2 gives 2 units toward the target and 1 unit up.
        GameObject bullet = Instantiate(bulletPrefab, fsm.transform.position + (direction.normalized + new Vector3(0, 0.5f, 0)) * offSet, Quaternion.identity);
        Rigidbody bulletRigidBody = bullet.GetComponent<Rigidbody>();
        // Velocity is horizontal only and aims at the target's flattened position.
        bulletRigidBody.velocity = bulletVelocity * new Vector3(fsm.target.transform.position.x - fsm.transform.position.x, 0, fsm.target.transform.position.z - fsm.transform.position.z).normalized;
   }
}
