/*
 * Tracks which ILookAround on the Nightmare layer the camera aims at. For each registered object
 * inside the viewport, it casts a ray from the camera toward a point ahead of the player.
 * TestRaycast swaps the target, telling the new one it is watched by this object's parent and the
 * old one that it is not, and canSee mirrors the current target.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSight : MonoBehaviour
{
    /// <summary>
    /// PlayerLook adds entries in Start and removes them in OnDestroy.
    /// </summary>
    public static LinkedList<GameObject> gameObjects = new LinkedList<GameObject>();
    public static HashSet<GameObject> canSee = new HashSet<GameObject>(8);

    Camera mainCamera;
    ILookAround target;

    Transform player;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = Camera.main;
        player = GameObject.FindGameObjectWithTag("Player")?.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if(player)
        {
            foreach(GameObject obj in gameObjects)
            {
                Vector3 pointOnViewPort = mainCamera.WorldToViewportPoint(obj.transform.position);

                // Viewport x and y run from 0 to 1 across the screen; points on the edge count as
                // outside.
                if(pointOnViewPort.x > 0.0f && pointOnViewPort.x < 1.0f && pointOnViewPort.y > 0.0f && pointOnViewPort.y < 1.0f)
                {
                    Ray r = new Ray(mainCamera.transform.position, GetSightDirection());
                    
                    
                    TestRaycast(r);
                }
            }
        }
    }

    Vector3 GetSightDirection()
    {
        // Aims two units ahead of the player, with the origin taken at the aim's height, so the
        // direction is horizontal. Example: a camera at (0,5,-10) and a player at (0,0,0) facing
        // +z give aim (0,0,2) and direction (0,0,1).
        Vector3 aim = player.transform.position + (player.transform.forward * 2.0f);
        return Vector3.Normalize(
            aim - new Vector3(mainCamera.transform.position.x, aim.y, mainCamera.transform.position.z)
        );
    }

    void TestRaycast(Ray r)
    {
        if(Physics.Raycast(r, out RaycastHit hit, mainCamera.farClipPlane, LayerMask.GetMask("Nightmare"), QueryTriggerInteraction.Collide))
        {
            ILookAround cur = hit.collider.GetComponent<ILookAround>();

            Debug.Log(this.gameObject);

            // A hit without ILookAround releases the current target; a miss leaves it unchanged.
            if(cur != null)
            {
                if(target != cur && this.gameObject.transform.parent != null)
                {
                    cur.Looking(this.gameObject.transform.parent.gameObject, true);
                    if(target != null)
                    {   
                        target.Looking(null, false);
                        canSee.Clear();
                    }

                    target = cur;
                    canSee.Add(hit.collider.gameObject);
                }
            }
            else if(target != null)
            {
                target.Looking(null, false);
                canSee.Clear();
                target = null;
            }
            
        }
    }
}
