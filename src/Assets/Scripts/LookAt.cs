/*
 * Turns this object toward a target every frame. With no target assigned, it uses the
 * Player-tagged object.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    [SerializeField] Transform target;
    void Start()
    {
        if (target == null) {
            target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }
}
