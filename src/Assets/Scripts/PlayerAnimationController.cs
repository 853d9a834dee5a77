/*
 * Links the player's Animator to the parent PlayerController. It forwards attacks, ends dash
 * immortality and fires named triggers.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    private PlayerController playerController;
    private Animator animator;

    public void Start()
    {
        animator = GetComponent<Animator>();
        // Expects PlayerController on the direct parent object.
        playerController = transform.parent.GetComponent<PlayerController>();
    }

    public void Attack() {
        playerController.Attack();
    }

    public void EndDash() {
        playerController.healthScript.immortality = false;
    }

    public void EndAnimation(string s) {
        animator.SetTrigger(s);
        Debug.Log("End Animation");
    }

}
