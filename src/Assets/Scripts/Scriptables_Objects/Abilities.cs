/*
 * Base asset for player abilities: a mana cost plus an Effects hook each subclass implements
 * against a PlayerController.
 */
using UnityEngine;

public abstract class Abilities : ScriptableObject
{
    public float manaCost;

    public abstract void Effects(PlayerController player);
}
