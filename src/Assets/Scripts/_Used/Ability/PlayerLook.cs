/*
 * Registers its object with PlayerSight and, while something observes it, raycasts forward up to
 * 400 units and tells each ILookAround on the hit object that it is being looked at. PlayerLook is
 * itself an ILookAround, so a hit on another PlayerLook makes that one start casting too.
 */
using UnityEngine;

public class PlayerLook : MonoBehaviour , ILookAround
{
    public GameObject isObserving{get; private set;}
    GameObject beingObservedBy;

    // Start is called before the first frame update
    void Start()
    {
        PlayerSight.gameObjects.AddLast(gameObject);
    }

    void OnDestroy()
    {
        PlayerSight.gameObjects.Remove(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if(!beingObservedBy)
            return;

        if(Physics.Raycast(new Ray(transform.position + transform.forward, transform.forward), out RaycastHit hit, 400.0f))
        {
            isObserving = hit.collider.gameObject;
            ILookAround[] observer = isObserving.GetComponents<ILookAround>();
            if(observer.Length > 0)
            {
                foreach(ILookAround j in observer)
                {
                    j.Looking(this.gameObject, true);
                }
            }
        }
        else if(isObserving)
        {
            // When the ray hits nothing, the last observed object gets a null source and the
            // reference is dropped.
            ILookAround[] observer = isObserving.GetComponents<ILookAround>();
            if(observer.Length > 0)
            {
                foreach(ILookAround j in observer)
                {
                    j.Looking(null, true);
                }
            }
            isObserving = null;
        }

        
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawRay(new Ray(transform.position + transform.forward, transform.forward));
    }

    public void Looking(GameObject source, bool state)
    {
        // state is ignored; only the source decides whether Update casts.
        beingObservedBy = source;
    }
}
