/*
 * Sets the animated model's world rotation to zero Euler angles and logs the result.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Model Transform Control Entry Action")]
public class ModelTransformsControlEntryAction : Action
{
    public override void Act(FiniteStateMachine fsm)
    {
        // This sets the world rotation, not the local one, so the result doesn't depend on how the
        // parent faces.
        fsm.animationController.gameObject.transform.eulerAngles = Vector3.zero;
        Debug.Log(fsm.animationController.gameObject.transform.eulerAngles);
        Debug.Log("Correction");
    }
}
