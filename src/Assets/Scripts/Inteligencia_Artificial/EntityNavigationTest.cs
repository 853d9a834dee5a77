using UnityEngine;
using UnityEngine.AI;

public class EntityNavigationTest : MonoBehaviour
{
	public NavMeshAgent agent;
	public FiniteStateMachine machine;
	public Transform target;
	public bool calculate;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (calculate)
		{
			// calculate works as a one-shot flag and is reset on the next frame.
			calculate = false;
		}
	}
}
