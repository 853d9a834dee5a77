/*
 * Projectile that damages Enemy-tagged objects it collides with and destroys itself once it is
 * farther than attackRange from the player.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    Transform player;

    [SerializeField] float damage;
    [SerializeField] float attackRange;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    
    void Update()
    {
        if (Vector3.Distance(player.position, transform.position) > attackRange) {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.transform.CompareTag("Enemy")) {
            // A hit doesn't destroy the bullet here; only the range check in Update removes it.
            collision.transform.GetComponent<Health>().LooseHp(damage, transform.forward);
        }
    }

}
