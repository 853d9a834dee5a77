/*
 * Pairs one ability with the key that triggers it in PlayerController.
 */
using UnityEngine;

[System.Serializable]
public struct AbilitieAndCode
{
    public Abilities ability;
    public KeyCode code;
}
