/*
 * Drives a Triggers component from objects on the plate. A collision with a listed tag presses the
 * plate if a one-unit upward raycast hits something. The plate releases only after totalTime has
 * run out and the raycast finds nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
    GameObject objectAbove;
    bool isPressed;
    Triggers triggers;
    [SerializeField] List<string> triggerTags;
    [SerializeField] float totalTime;
    float timer;

    void Start()
    {
        triggers = GetComponent<Triggers>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example with totalTime 0.5: a box lifted off keeps the plate pressed for up to 0.5
        // seconds. Because the ray hits any collider, tagged or not, such a hit resets the timer
        // instead of releasing.
        if (timer > 0 && isPressed)
        {
            timer -= Time.deltaTime;
        }
        else if (!Physics.Raycast(transform.position, transform.up, 1f))
        {
            isPressed = false;
            triggers.CheckInverse(false);
        }
        else timer = totalTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        timer = totalTime;
        if (Physics.Raycast(transform.position, transform.up, out RaycastHit hit, 1f))
        {
            foreach (var tag in triggerTags)
            {
                if (collision.gameObject.tag == tag)
                {
                    isPressed = true;
                    timer = totalTime;
                    triggers.CheckInverse(true);
                }
            }
        }
    }
}
