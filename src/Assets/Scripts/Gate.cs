using UnityEngine;

public class Gate : MonoBehaviour
{
    public bool isOpening;
    public Vector3 openPosition;
    public ConditionChecker condition;
    Vector3 closedPosition;

    // Start is called before the first frame update
    void Start()
    {
        closedPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (condition.CheckConditions())
        {
            isOpening = true;
        }
        transform.position = Vector3.MoveTowards(transform.position, isOpening ? openPosition : closedPosition, Time.deltaTime);
    }
}
