/*
 * Drains mana continuously while holding a box or enemy in front of the player and moves it toward
 * or away from the player. The sign comes from the player's directionPushAndPull: 1 draws the
 * object in, -1 pushes it out. Mana is charged at manaCost per second, scaled by timeMultiplier so
 * the real-time drain holds under Focus slow motion; at 0.5 mana or below the interaction ends.
 * Boxes get their velocity set and are released beyond endDistance, while enemies get velocity
 * added and are dropped beyond 10 units.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/PushAndPull2")]
public class PushAndPull2 : Abilities
{
    [SerializeField]
    private float minDistance;
    [SerializeField]
    private float moveForce;
    [SerializeField]
    private float enemyMoveForce;
    [SerializeField]
    private float endDistance;
    [SerializeField]
    private float range;
    private Rigidbody selectedObject = null;
    private PlayerController p = null;

    public override void Effects(PlayerController player)
    {
        p = player;
        if (player.manaScript.mana > 0.5f)
        {
            // E.g. manaCost 10 at 60 frames per second drains about 0.17 per frame; with
            // timeFraction 0.5 deltaTime halves and the multiplier of 2 restores the rate.
            player.manaScript.Consume(manaCost * Time.deltaTime * player.timeMultiplier);
            RaycastHit selected;
            // Selection happens only while no box is held, so a held box is not replaced by a new
            // hit.
            if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y - 0.5f, player.transform.position.z), 
                player.transform.forward, out selected, range) && p.currentTarget == null)
            {
                if (selected.collider.tag == "Box" || selected.collider.tag == "Enemy")
                {
                    selectedObject = selected.rigidbody;
                    if(selected.collider.tag == "Box")
                    {
                        player.currentTarget = selected.collider.GetComponent<BoxScript>();
                        player.currentTarget.CheckPos();
                        player.currentTarget.Manipulation(true);
                    }
                }
            }

            if (p.currentTarget != null)
            {
                if (p.currentTarget.CompareTag("Box"))
                {
                    if (Vector3.Distance(player.transform.position, p.currentTarget.transform.position) > minDistance)
                    {
                        // The y offset is zeroed, so the box is driven only horizontally and its
                        // vertical velocity is set to 0.
                        selectedObject.velocity = new Vector3(player.transform.position.x - p.currentTarget.transform.position.x,
                            0, player.transform.position.z - p.currentTarget.transform.position.z).normalized * moveForce * p.directionPushAndPull;
                    }
                    else
                    {
                        // Inside minDistance a pull stops the box short of the player, while a
                        // push still moves it away.
                        if (player.directionPushAndPull == 1)
                        {
                            selectedObject.velocity = Vector3.zero;
                        }
                        else selectedObject.velocity = new Vector3(player.transform.position.x - p.currentTarget.transform.position.x,
                            0, player.transform.position.z - p.currentTarget.transform.position.z).normalized * moveForce * p.directionPushAndPull;
                    }
                }

                if (Vector3.Distance(player.transform.position, p.currentTarget.transform.position) > endDistance)
                {
                    player.EndPushAndPull();
                }
            }

            // Enemies are tracked only through selectedObject, and velocity is added each call, so
            // it builds up while the pull continues.
            if(selectedObject != null && selectedObject.gameObject.CompareTag("Enemy"))
            {
                selectedObject.velocity += (player.transform.position - selectedObject.gameObject.transform.position).normalized *
                    enemyMoveForce * player.directionPushAndPull;
                // Beyond 10 units the enemy is released and the call returns early.
                if (Vector3.Distance(player.transform.position, selectedObject.gameObject.transform.position) > 10)
                {
                    selectedObject = null;
                    return;
                }
            }
        }
        else
        {
            player.EndPushAndPull();
        }
    }

    /// <summary>
    /// Clears only the rigidbody held on this asset; currentTarget lives on the player.
    /// </summary>
    public void EndPushAndPull()
    {
        selectedObject = null;
    }
}
