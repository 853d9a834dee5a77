/*
 * Marks a navigation point linked to the neighbouring waypoints in edges. In the editor it draws a
 * green sphere with green lines to each linked waypoint. When selected, it also draws a yellow
 * wire sphere around each link. Null entries in edges are skipped.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	public Waypoint[] edges;

	public Vector3 Position => transform.position;

	// Start is called before the first frame update
	void Start()
	{

	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		if(edges != null && edges.Length > 0)
		{
			foreach(Waypoint w in edges)
			{
				if(w != null)
				{
					Gizmos.DrawLine(transform.position, w.transform.position);
                }
			}
		}

		Gizmos.DrawSphere(transform.position, 1.5f);
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		if (edges != null && edges.Length > 0)
		{
			foreach (Waypoint w in edges)
			{
				if(w != null)
				{
					Gizmos.DrawWireSphere(w.transform.position, 2.0f);
                }
			}
		}
	}
}
