/*
 * Trigger volume that reports to the parent's Triggers component when an object with an accepted
 * tag enters (true) or leaves (false).
 */
using System.Collections.Generic;
using UnityEngine;

public class PressurePlate2 : MonoBehaviour
{
    [SerializeField] private List<string> acceptedTags;
    bool canRayCast = true;

    Triggers triggers;
    void Start()
    {
        triggers = transform.parent.GetComponent<Triggers>();
    }


    private void OnTriggerEnter(Collider other) {
        // Calls CheckInverse once per matching list entry, so a duplicate tag in the list reports
        // more than once on entry.
        foreach (string s in acceptedTags) {
            if (other.gameObject.CompareTag(s))
            {
                triggers.CheckInverse(true);
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (acceptedTags.Contains(other.gameObject.tag)) triggers.CheckInverse(false);
    }
}
