/*
 * Stores the object's position when Start runs in basePosition.
 */
using UnityEngine;

public class EnemyWanderingValues : MonoBehaviour
{
    public Vector3 basePosition;

    private void Start()
    {
        basePosition = this.transform.position;
    }
}
