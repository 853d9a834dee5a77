using UnityEngine;

public class WanderAction : Action
{
    public float wanderingRange;
    public override void Act(FiniteStateMachine fsm)
    {
        
    }
}
