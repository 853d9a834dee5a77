/*
 * Projectile that destroys itself after five seconds or on hitting anything not tagged Player or
 * Enemy. A Player or Enemy hit takes 10 damage and the bullet is destroyed. If that object's
 * Health is parrying, the bullet instead keeps flying along the hit object's forward direction at
 * the same speed.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Enemy"))
        {
            Health hp = collision.gameObject.GetComponent<Health>();
            if (!hp.parry)
            {
                Debug.Log("Didn't Parry");
                hp.LooseHp(10, transform.forward);
                Destroy(gameObject);
            }
            else
            {
                Debug.Log("Parry");
                rb.velocity = collision.transform.forward * rb.velocity.magnitude;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private float timer = 5.0f;
}
