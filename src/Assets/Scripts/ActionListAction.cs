/*
 * Composite action that runs each listed action in list order on the same machine, so later
 * entries see what earlier ones changed.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Action List")]
public class ActionListAction : Action
{
    [SerializeField] List<Action> actionList;
    public override void Act(FiniteStateMachine fsm)
    {
        foreach (Action a in actionList) {
            a.Act(fsm);
        }
    }
}
