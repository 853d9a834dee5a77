/*
 * Makes a bridge solid or passable. Each frame, isCollidable is refreshed from the
 * ConditionChecker. When a Player or Box enters the trigger, physics collision between it and the
 * bridge is enabled or ignored to match.
 */
using UnityEngine;

public class BridgeBehaviour : MonoBehaviour
{
    Collider coll;
    public Color bridgeColor;
    public int bridgeNumber;
    public bool isCollidable;



    public ConditionChecker condition;

    // Start is called before the first frame update
    void Start()
    {
        coll = GetComponent<Collider>();
        condition = GetComponent<ConditionChecker>();

    }

    // Update is called once per frame
    void Update()
    {
        if(condition != null)
        {
            isCollidable = condition.CheckConditions();
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log("col enter");
        if (collider.gameObject.CompareTag("Player"))
        {
            Physics.IgnoreCollision(collider, this.coll, !isCollidable);
        }
        else if (collider.gameObject.CompareTag("Box"))
        {
            if (collider.gameObject.TryGetComponent<BoxScript>(out BoxScript script))
            {
                // A box whose boxNumber equals bridgeNumber is left alone, so its collision
                // setting is not changed here.
                if (script.boxNumber != bridgeNumber)
                {
                    Physics.IgnoreCollision(collider, this.coll, !isCollidable);
                }
            }
        }
    }


}
