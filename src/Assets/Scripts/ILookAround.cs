/*
 * Contract for objects that report what they observe and are told who observes them.
 */
using UnityEngine;

public interface ILookAround 
{
    GameObject isObserving { get; }
    void Looking(GameObject source, bool state); 
}
