/*
 * Each frame puts the object at its parent's position plus a world-space offSet and turns it to
 * face along the parent's forward direction.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    [SerializeField] Vector3 offSet;
    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3
        (
            transform.parent.position.x,
            transform.parent.position.y,
            transform.parent.position.z
        )
        + offSet;
        transform.LookAt(transform.position + transform
        .parent.forward * 2);

    }
}
