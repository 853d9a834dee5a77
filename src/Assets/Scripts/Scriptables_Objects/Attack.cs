/*
 * Casts a ray forward from the player up to attackRange and damages a hit object tagged Enemy,
 * knocking it along the player's forward direction.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Attack")]
public class Attack : Abilities
{
    public override void Effects(PlayerController player)
    {
        Debug.Log("Attacked!");
        RaycastHit hit;
        if (Physics.Raycast(player.transform.position, player.transform.forward, out hit, attackRange))
        {
            Debug.Log("RayCastCollided!");
            float finalDamage = damage;
            // Below 80 mana the damage is scaled by mana/100 + 0.2, e.g. 50 mana gives 0.7 of
            // damage; at 80 the factor reaches 1, matching full damage above.
            if (player.manaScript.mana < 80) finalDamage = damage * (player.manaScript.mana / 100 + 0.2f);
            if (hit.collider.tag == "Enemy") hit.collider.gameObject.GetComponent<Health>().LooseHp(finalDamage, player.transform.forward);
        }
    }

    [SerializeField]
    private float damage;
    [SerializeField] 
    private float attackRange;
}
