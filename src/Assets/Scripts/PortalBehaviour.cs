/*
 * Moves the player to a destination, optionally loads another scene, activates listed objects and
 * raises onTeleported. The destination is also written to StoredTeleport so PlayerController.Start
 * can place the player after a scene load.
 */
using System.Dynamic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;



/// <summary>
/// Position and Euler rotation snapshot, used by TimeFlush to restore objects.
/// </summary>
public struct PositionRotation
{
    public Vector3 position;
    public Vector3 rotation;
    public PositionRotation(Vector3 position, Vector3 rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }
}
public class PortalBehaviour : MonoBehaviour
{
    public Vector3 destination;

	[Tooltip("target scene use -1 to disable it")]
	public int sceneId = -1;

	[Tooltip("game objects to enable on teleporting")]
	public GameObject[] entities;

	[Tooltip("enables the Collision Detection (Trigger) automatic teleport")]
	public bool enableAutomaticTeleport = true;
	[Tooltip("the teleport destination becomes relative to the Portal")]
	public bool relative = false;
    
    public UnityEvent<PortalBehaviour, Transform> onTeleported;


    /// <summary>
    /// Runs every physics step while the player overlaps the trigger, not only on entry.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if (enableAutomaticTeleport)
        {

            if (collision.gameObject.CompareTag("Player"))
            {
                Teleport(collision.transform);
            }

        }
    }
    
    public void Teleport(Transform target){
	    
        // The stored value is destination itself in both modes, not the relative sum.
        StoredTeleport.position = destination;
        StoredTeleport.teleported = true;
        
		if(relative){
			target.position = transform.position + destination;
		}
		else{
			target.position = destination;
		}

		if(sceneId != -1)
		{
			// SceneManager.LoadScene completes at the end of the frame, so the activation and
			// event below still run in the current scene.
			SceneManager.LoadScene(sceneId);
		}

		if(entities != null && entities.Length != 0)
		{
			foreach(var entity in entities)
			{
				if(entity != null && entity.activeSelf == false)
                    entity.SetActive(true);
			}
		}

        onTeleported?.Invoke(this, target);
    }
}
