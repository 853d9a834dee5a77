/*
 * Toggles slow motion: the first call sets Time.timeScale to timeFraction, charges manaCost and
 * gives the player a timeMultiplier of 1/timeFraction, e.g. 0.25 gives 4; the next call restores
 * both to 1.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Abilities/Focus")]
public class Focus : Abilities
{
    /// <summary>
    /// Kept on the asset, so the on/off state persists between calls and is shared by every player
    /// using this asset.
    /// </summary>
    [SerializeField]
    private bool triggered;
    [SerializeField]
    private float timeFraction;
    [SerializeField]
    private float timeFocus;

    public override void Effects(PlayerController player)
    {
        if (!triggered)
        {
            Time.timeScale = timeFraction;
            player.manaScript.Consume(manaCost);
            triggered = true;
            player.focusTrigger = true;
            player.timeMultiplier = 1 / timeFraction;
            player.timerFocusTotal = timeFocus;
        }
        else
        {
            Time.timeScale = 1;
            player.timeMultiplier = 1;
            triggered = false;
        }
        Debug.Log(Time.timeScale);
    }
}
