using UnityEngine;

public class CargoElevatorScript : MonoBehaviour
{
    public Vector3 targetPosition;
    public Vector3 basePosition;
    public ConditionChecker condition;

    // Start is called before the first frame update
    void Start()
    {
        basePosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves at one unit per second, and only while the conditions hold; otherwise it stays
        // where it stopped.
        if(condition.CheckConditions())
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime);
        }
    }
}
