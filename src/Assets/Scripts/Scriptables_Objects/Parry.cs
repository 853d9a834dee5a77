/*
 * Starts a parry by setting both immortality and the parry flag on the player's Health, whose own
 * timer clears them.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Abilities/Parry")]
public class Parry : Abilities
{
    public override void Effects(PlayerController player)
    {
        player.healthScript.immortality = true;
        player.healthScript.parry = true;
    }
}
