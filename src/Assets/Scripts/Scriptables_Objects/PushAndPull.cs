/*
 * Grabs a box ahead of the player and holds it within a distance band. A ray cast 5 units forward
 * from half a unit below the player selects a Box-tagged object, but only while no target is held.
 * While a target is held, each call pushes the box away when closer than minDistance, pulls it
 * back when farther than maxDistance, stops it inside the band, and ends the interaction beyond
 * endDistance. Mana is checked against manaCost but not consumed here.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/PushAndPull")]
public class PushAndPull : Abilities
{
    [SerializeField]
    private float minDistance;
    [SerializeField]
    private float maxDistance;
    [SerializeField]
    private float endDistance;
    [SerializeField]
    private float moveForce;
    /// <summary>
    /// Selection is stored on the asset, not on the player.
    /// </summary>
    private Rigidbody selectedObject = null;
    private PlayerController p = null;

    public override void Effects(PlayerController player)
    {
        p = player;
        if (player.manaScript.mana > manaCost)
        {
            RaycastHit selected;
            if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y-0.5f, player.transform.position.z), player.transform.forward, out selected, 5) && p.currentTarget == null)
            {
                if (selected.collider.tag == "Box")
                {
                    player.currentTarget = selected.collider.GetComponent<BoxScript>();
                    player.currentTarget.CheckPos();
                }
                // selectedObject takes the hit's rigidbody even for non-box hits; only a box sets
                // currentTarget, which gates the movement below.
                selectedObject = selected.rigidbody;
                if (player.currentTarget != null) player.currentTarget.Manipulation(true);
            }
            if (p.currentTarget != null)
            {
                if (Vector3.Distance(p.transform.position, p.currentTarget.transform.position) < minDistance)
                {
                    selectedObject.AddForce(p.transform.forward * moveForce, ForceMode.VelocityChange);
                }
                if (Vector3.Distance(p.transform.position, p.currentTarget.transform.position) > maxDistance)
                {
                    // The pull uses the raw offset rather than a normalized direction, so force
                    // grows with distance, e.g. 4 units away with moveForce 2 adds 8 to the
                    // velocity.
                    selectedObject.AddForce((p.transform.position - p.currentTarget.transform.position) * moveForce, ForceMode.VelocityChange);
                }

                if(Vector3.Distance(p.transform.position, p.currentTarget.transform.position) < maxDistance && 
                    Vector3.Distance(p.transform.position, p.currentTarget.transform.position) > minDistance)
                {
                    selectedObject.velocity = Vector3.zero;
                }

                if (Vector3.Distance(p.transform.position, p.currentTarget.transform.position) > endDistance)
                {
                    p.EndPushAndPull();
                }
            }
        }
    }
}
