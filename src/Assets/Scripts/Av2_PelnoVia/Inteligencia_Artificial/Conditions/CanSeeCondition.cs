/*
 * Passes when the state machine's target lies within viewAngle degrees of the agent's forward
 * direction and closer than viewDistance. With no target it fails.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/Can See Condition")]
public class CanSeeCondition : Condition
{
    public float viewAngle;
    public float viewDistance;

    protected override bool Test(FiniteStateMachine fsm)
    {
		Transform m_target = fsm.target;
		if (m_target != null)
		{
			Vector3 m_direction = m_target.position - fsm.transform.position;
			float m_distance = m_direction.magnitude;
			return (Vector3.Angle(m_direction.normalized, fsm.transform.forward) < viewAngle) && (m_distance < viewDistance);
		}
		return false;
    }
}
