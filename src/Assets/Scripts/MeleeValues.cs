/*
 * Exposes one public float timer, starting at 0, with no behaviour of its own.
 */
using UnityEngine;

public class MeleeValues : MonoBehaviour
{
    public float currentTimer = 0f;
}
