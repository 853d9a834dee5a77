using UnityEngine;

public class ElevatorScript : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 currentPos;
    public Vector3 targetPosition;
    public int whereAmI = 1;
    public ConditionChecker condition;

    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;
        currentPos = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (condition.CheckConditions())
        {
            currentPos = targetPosition;
            whereAmI = 2;
        }
        transform.position = Vector3.MoveTowards(transform.position, currentPos, Time.deltaTime);
    }
}
