/*
 * Moves between origin and destination while its ConditionChecker passes, carrying riders by
 * parenting them. timer holds the distance travelled from origin, raised or lowered by speed per
 * second and fed to Vector3.MoveTowards, so the position always lies on the line between the two
 * points. Within 0.1 of endPoint, direction and endPoint flip. Colliders staying in the trigger
 * are reparented to the platform and given back their recorded parent on exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    /// <summary>
    /// Maps each rider collider to the parent it had before it first touched the platform.
    /// </summary>
    private Dictionary<Collider, Transform> transformsParents = new();

    public ConditionChecker conditionChecker;
    public Transform destination;
    public Transform origin;
    public float speed;
    Transform endPoint;
    float timer;
    bool positiveDirection;

    // Start is called before the first frame update
    void Start()
    {
        positiveDirection = true;
        transform.position = origin.position;
        // positiveDirection was just set to true, so endPoint starts as destination.
        if (positiveDirection == false)
        {
            endPoint = origin;
        }
        else endPoint = destination;
    }

    // Update is called once per frame
    void Update()
    {
        if (conditionChecker.CheckConditions())
        {
            if (Vector3.Distance(transform.position, endPoint.position) > 0.1f)
            {
                if (positiveDirection) timer += Time.deltaTime * speed;
                else timer = Mathf.Max(0, timer - Time.deltaTime * speed);
                // MoveTowards stops at destination, so the path length bounds the position, e.g. a
                // length of 5 at speed 2 is covered in 2.5 seconds.
                transform.position = Vector3.MoveTowards(origin.position, destination.position, timer);
            }
            else
            {
                positiveDirection = !positiveDirection;
                if (positiveDirection == false)
                {
                    endPoint = origin;
                }
                else endPoint = destination;
            }
        }
    }

    /// <summary>
    /// Position is not moved here; the next Update with conditions met places the platform from
    /// timer 0.
    /// </summary>
    public void OnReload()
    {
        timer = 0;
        positiveDirection = true;
        endPoint = destination;
    }

    private void OnTriggerStay(Collider other)
    {
        // The original parent is recorded only on first contact, so later stay calls can't
        // overwrite it with the platform itself.
        if (!transformsParents.ContainsKey(other))
        {
            transformsParents.Add(other, other.transform.parent);
        }
        if (other.transform.parent != transform)
        {
            other.transform.SetParent(transform);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only colliders recorded on entry get a parent restored.
        if (transformsParents.TryGetValue(other, out var originalParent))
        {
            other.transform.SetParent(originalParent);
            transformsParents.Remove(other);
        }
    }
}
