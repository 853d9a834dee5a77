/*
 * Each frame, aims this object at a point beyond it on the camera-to-object line, so it faces away
 * from the main camera.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    GameObject player;
    void Start()
    {
        player = Camera.main.gameObject;
    }

    void Update()
    {
        transform.LookAt(player.transform.position + (transform.position - player.transform.position) * 1.2f);
    }
}
