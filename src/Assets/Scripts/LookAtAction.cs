/*
 * Turns the owner to face the machine's target.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Finite State Machine/Action/Look At")] 
public class LookAtAction : Action
{
    [SerializeField] bool needY;
    [SerializeField] float offset;
    public override void Act(FiniteStateMachine fsm)
    {
        // needY allows pitch. Otherwise the target point is flattened to the owner's height,
        // giving a yaw-only turn.
        if (needY) {
            fsm.transform.LookAt(fsm.target.position, Vector3.up);
        } else {
            fsm.transform.LookAt(new Vector3(fsm.target.transform.position.x, fsm.transform.position.y, fsm.target.transform.position.z));
        }
    }
}
