/*
 * Resets listed elevators, gates and objects when the player presses F within range. Elevators
 * return to startPos, gates stop opening and objects get back the pose recorded in Start, after
 * which onPressed fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TimeFlush : MonoBehaviour
{
    [SerializeField] List<ElevatorScript> elevators;
    [SerializeField] List<Gate> gates;
    [SerializeField] List<GameObject> objects;
    [SerializeField] float range;
    /// <summary>
    /// Filled in Start in the same order as objects; the two lists are matched by index, so objects
    /// must not be reordered after Start.
    /// </summary>
    List<PositionRotation> pos;
    GameObject player;
    public UnityEvent onPressed;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pos = new List<PositionRotation>();
        foreach (var i in objects)
        {
            Debug.Log(i);
            pos.Add(new PositionRotation(i.transform.position, i.transform.eulerAngles));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && Vector3.Distance(transform.position, player.transform.position) < range)
        {
            TimeFlushAction();
        }
    }

    public void TimeFlushAction()
    {
        foreach (var i in elevators)
        {
            i.transform.position = i.startPos;
            i.currentPos = i.startPos;
            i.whereAmI = 1;
        }
        foreach (var i in gates)
        {
            i.isOpening = false;
        }
        for (int i = 0; i < pos.Count; i++)
        {
            objects[i].transform.position = pos[i].position;
            objects[i].transform.eulerAngles = pos[i].rotation;
        }

        onPressed.Invoke();
    }
}
