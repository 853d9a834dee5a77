/*
 * Static hand-off that outlives scene loads: PortalBehaviour writes it, and PlayerController.Start
 * reads and clears it.
 */
using UnityEngine;

public static class StoredTeleport
{
    public static Vector3 position;
    public static bool teleported;
}
