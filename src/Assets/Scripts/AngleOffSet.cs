/*
 * Action that logs, then adds a fixed yaw to the owner's rotation each run, so repeated calls
 * accumulate.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Angle Off Set")]
public class AngleOffSet : Action
{
    [SerializeField] float angleOffSet;

    public override void Act(FiniteStateMachine fsm)
    {
        Debug.Log("Angle: " + angleOffSet.ToString());
        fsm.transform.eulerAngles = fsm.transform.eulerAngles + new Vector3(0, angleOffSet, 0);
    }
}
