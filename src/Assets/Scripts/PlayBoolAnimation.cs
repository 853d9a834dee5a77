using UnityEngine;

public class PlayBoolAnimation : Action
{
    [SerializeField] string name;
    public override void Act(FiniteStateMachine fsm)
    {
        
    }
}
