/*
 * Passes when a ray from the looking transform toward the other transform first hits the other's
 * collider within maxDistance. Setting inverse swaps the roles, so the target becomes the looker.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/Target Looking")]
public class TargetLookingCondition : Condition
{
	public int maxDistance;
    public bool inverse;

    protected override bool Test(FiniteStateMachine fsm)
    {
        Transform m_destination;
        Transform m_look;
        if (!inverse)
        {
            m_destination = fsm.target;
            m_look = fsm.transform;
        }
        else
        {
            m_destination = fsm.transform;
            m_look = fsm.target;
        }
        if (m_destination != null && m_look != null)
        {
             // The ray origin sits 2 units ahead along the looker's forward vector, but its
             // direction is measured from the looker's own position.
             return Physics.Raycast(
                 new Ray(m_look.position + m_look.forward * 2, Vector3.Normalize(m_destination.position - m_look.position)), out RaycastHit hit, maxDistance) && (hit.collider.transform == m_destination);
        }
        return false;
    }
}
