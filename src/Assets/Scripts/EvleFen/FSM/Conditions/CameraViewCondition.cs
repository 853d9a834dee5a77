/*
 * Passes when the agent is inside the main camera's viewport and the target can see it. The
 * target's horizontal offset from the camera must lie within viewAngle of the target-to-agent
 * direction and be shorter than viewDistance. A final raycast from the target toward the agent
 * then decides the result.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Condition/Camera View")]
public class CameraViewCondition : Condition
{
	Camera cam;

	[SerializeField]
	private float viewAngle;
	[SerializeField]
	private float viewDistance;

	protected override bool Test(FiniteStateMachine fsm)
	{
		cam = Camera.main;
		Debug.Log(cam);
		Vector3 screenPos = cam.WorldToViewportPoint(fsm.transform.position);

		// Viewport x and y run from 0 to 1, so agents off-screen or exactly on an edge fail. Depth
		// z is not checked.
		if (screenPos.x > 0 && screenPos.x < 1 && screenPos.y > 0 && screenPos.y < 1)
		{
			// The y component is zeroed, so distance and angle ignore the height difference
			// between camera and target.
			Vector3 m_direction = new Vector3(fsm.target.position.x - cam.transform.position.x, 0, fsm.target.position.z - cam.transform.position.z) ;
			Debug.DrawRay(fsm.target.transform.position, m_direction, Color.green);

			float m_distance = m_direction.magnitude;
			float m_angle = Vector3.Angle(Vector3.Normalize(fsm.transform.position - fsm.target.position), m_direction.normalized);
			Debug.Log(m_angle);

			if (m_angle < viewAngle && m_distance < viewDistance)
			{
				Debug.Log("Entered Raycast");
				return Raycast(m_direction, fsm);
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// The ray is limited to the target-to-agent distance. It passes if nothing is hit or if the
	/// first hit is tagged Stalker.
	/// </summary>
	private bool Raycast(Vector3 direction, FiniteStateMachine fsm)
	{
		if (Physics.Raycast(new Ray(fsm.target.position, fsm.transform.position - fsm.target.position), out RaycastHit hit, Vector3.Distance(fsm.target.position, fsm.transform.position)))
		{
			if (hit.collider.CompareTag("Stalker"))
			{
				return true;
			}
			return false;
		}

		return true;
	}
}
