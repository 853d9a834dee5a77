/*
 * Spends manaCost only when mana exceeds it and there is movement input, then sets the player's
 * velocity along its facing to moveForce and grants immortality for immortalityTimer through
 * PlayerController.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Dash")]
public class Dash : Abilities
{
    [SerializeField]
    float moveForce;
    [SerializeField]
    float immortalityTimer;

    public override void Effects(PlayerController player)
    {
        Debug.Log(player.manaScript.mana > manaCost);
        if (player.manaScript.mana > manaCost)
        {
            if (player.zInput != 0 || player.xInput != 0)
            {
                // Mana is lowered directly rather than through Consume, so onManaUpdated is not
                // raised for this cost.
                player.manaScript.mana -= manaCost;
                Vector3 direction = player.transform.forward;
                player.rb.velocity = direction * moveForce;
                player.healthScript.immortality = true;
                player.immortalityTimer = immortalityTimer;
                player.dashing = true;
            }
        }
    }
}
