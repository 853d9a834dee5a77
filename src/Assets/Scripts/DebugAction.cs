/*
 * Logs the owner's object name, this asset's name and the configured text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Debug")]
public class DebugAction : Action
{   
    [SerializeField] string text;
    public override void Act(FiniteStateMachine fsm)
    {
        Debug.Log(fsm.gameObject.name + " : "+ name + " : " + text);
    }
}
