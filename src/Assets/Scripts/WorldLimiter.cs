/*
 * Keeps the player near the point where a Barrier trigger was first entered. (0, 1000, 0) in
 * PlayerController.transpassedCoordinate means no point is recorded, a second Barrier entry clears
 * it, and straying more than 10 units pulls the player back.
 */
using UnityEngine;

public class WorldLimiter : MonoBehaviour
{
    PlayerController playerController;
    PostProcessingController postProcessingController;
    
    void Start()
    {
        // PlayerController must be on the same GameObject.
        playerController = GetComponent<PlayerController>();
        postProcessingController = Camera.main.GetComponent<PostProcessingController>();
        playerController.transpassedCoordinate = new Vector3(0, 1000, 0);
    }

    // Update is called once per frame
    void Update()
    {
      Debug.Log(playerController.transpassedCoordinate);
      if(playerController.transpassedCoordinate != new Vector3(0, 1000, 0) && Vector3.Distance(transform.position, playerController.transpassedCoordinate) > 10)
      {
        Debug.Log("Fuck!");
        // Moving by 1.1 times the offset overshoots: from 12 units away along x, the player ends
        // 1.2 units past the point, and the point is then cleared.
        transform.position += (playerController.transpassedCoordinate - transform.position) * 1.1f;
        EndPostProcessing();
      }
    }

    void OnTriggerEnter(Collider other)
    {
      if(other.CompareTag("Barrier"))
      {
        Debug.Log(playerController.transpassedCoordinate);
          if(playerController.transpassedCoordinate == new Vector3(0, 1000, 0))
          {
            Debug.Log("Changing PostProcessing");
            playerController.transpassedCoordinate = transform.position;
          }
          else 
          {
            EndPostProcessing();
          }
        }
    }

    void EndPostProcessing()
    {
        postProcessingController.UpdatePostProcessing(0);
        playerController.transpassedCoordinate = new Vector3(0, 1000, 0);
    }
}
