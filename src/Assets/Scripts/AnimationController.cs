/*
 * Sits on a child of the state machine object, caches its Animator and registers itself with the
 * parent machine.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    [HideInInspector]
    public Animator animator;
    protected bool animationRunning;
    protected FiniteStateMachine fsm; 

    private void Awake() {
        fsm = transform.parent.GetComponent<FiniteStateMachine>();
        animator = GetComponent<Animator>();
        fsm.animationController = this;
    }
}
