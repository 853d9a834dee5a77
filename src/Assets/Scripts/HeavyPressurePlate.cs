/*
 * Reports to its Triggers component when every object in weights is inside the trigger at the same
 * time. Required objects that enter are recorded in currentWeights, and any required object
 * leaving reports false.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeavyPressurePlate : MonoBehaviour
{
    public List<GameObject> weights = new List<GameObject>();
    List<GameObject> currentWeights = new List<GameObject>();
    Triggers triggers;

    // Start is called before the first frame update
    void Start()
    {
        triggers = GetComponent<Triggers>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(weights.Contains(other.gameObject))
        {
            if(!currentWeights.Contains(other.gameObject)) currentWeights.Add(other.gameObject);
        }
        // Completeness is rechecked on every entry, including unrelated colliders, so an empty
        // weights list counts as complete.
        bool complete = true;
        for (int i = 0; i < weights.Count; i++)
        {
            if(!currentWeights.Contains(weights[i]))
            {
                complete = false;
                break;
            }
        }
        if (complete) triggers.CheckInverse(true);
    }

    void OnTriggerExit(Collider other)
    {
        // Removal is attempted for any collider; List.Remove simply returns false for objects
        // never added.
        currentWeights.Remove(other.gameObject);
        if (weights.Contains(other.gameObject)) triggers.CheckInverse(false);
    }
}
