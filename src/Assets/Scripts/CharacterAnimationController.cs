/*
 * Drives the child Animator from player input and from the sibling CharacterMovement,
 * PlayerController and Health components cached in Start. Each frame Update reads the two movement
 * axes into fields and then calls every state helper in a fixed order, so they all see the same
 * axis values. Locomotion sets the Speed float; jump, dash, attack, parry and dance fire triggers;
 * push/pull, injured, attack and parry also raise the weight of their own animator layers.
 * PlayerController's intention flag splits the keys: attack and parry respond only while it is
 * set, push/pull only while it is clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterAnimationController : MonoBehaviour
{
    Animator animator;
    CharacterMovement characterMovement;
    PlayerController playerController;
    Health healthScript;

    float horizontal;
    float vertical;

    /// <summary>
    /// Damping time in seconds passed to Animator.SetFloat, so Speed eases toward its target
    /// instead of jumping to it.
    /// </summary>
    public float dumpTime = .1f;

    // Start is called before the first frame update
    void Start()
    {
        characterMovement = GetComponent<CharacterMovement>();
        playerController = GetComponent<PlayerController>();
        healthScript = GetComponent<Health>();
        animator = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxis("Horizontal");
        vertical = Input.GetAxis("Vertical");

        Idle();
        Run();
        Jump();
        Injured();
        PushAndPull();
        Dash();
        StartCoroutine(Attack());
        StartCoroutine(Parry());
        LooseHealth();
        SecretDance();
    }

    void Idle()
    {
        // With both axes at 0, Speed is snapped to 0 without damping; Run then finds the value
        // already equal to its target and leaves it.
        if (horizontal == 0 && vertical == 0)
        {
            animator.SetFloat("Speed", 0);
            
        }
    }

    void Run()
    {
        // The target is the sum of the absolute axis values, so diagonal input reaches 2, e.g.
        // horizontal 1 and vertical -1 give 2.
        if (animator.GetFloat("Speed") != Mathf.Abs(horizontal) + Mathf.Abs(vertical))
        {
            animator.SetFloat("Speed", Mathf.Abs(horizontal) + Mathf.Abs(vertical), dumpTime, Time.deltaTime);
        }
    }

    void Jump()
    {
        // The trigger fires only while CharacterMovement's numberOfJumps is below 1.
        if (Input.GetKeyDown(KeyCode.Space) && characterMovement.numberOfJumps < 1)
        {
            animator.SetTrigger("Jump");
        }
    }

    void Dash()
    {
        if (Input.GetKeyDown(playerController.abilities[2].code))
        {
            animator.SetTrigger("Dash");
        }
    }

    void PushAndPull()
    {
        if (!playerController.intention)
        {
            if (Input.GetKey(playerController.abilities[3].code) || Input.GetKey(playerController.abilities[4].code))
            {
                animator.SetBool("PushAndPull", true);
                animator.SetLayerWeight(animator.GetLayerIndex("PushAndPull Layer"), 1);
            }
            else animator.SetBool("PushAndPull", false);
        }
    }

    void Injured()
    {
        // The injured layer is fully on at half health or below, e.g. hp 50 of totalHealth 100,
        // and fully off above that.
        if(healthScript.hp <= healthScript.totalHealth/2)
        {
            animator.SetLayerWeight(animator.GetLayerIndex("Injured Layer"), 1);
        } 
        else animator.SetLayerWeight(animator.GetLayerIndex("Injured Layer"), 0);
    }

    IEnumerator Parry()
    {
        if (playerController.intention && Input.GetKeyDown(playerController.abilities[5].code))
        {
            animator.SetLayerWeight(animator.GetLayerIndex("Parry Layer"), 1);
            animator.SetTrigger("Parry");
            yield return new WaitForSeconds(.9f);
        }
    }

    void LooseHealth()
    {
        // Each "l" press removes 10 hp by writing the field directly, so no knockback or Die call
        // happens here; holding "k" refills hp to totalHealth.
        if (Input.GetKeyDown("l"))
        {
            healthScript.hp = healthScript.hp - 10;
        }

        if (Input.GetKey("k"))
        {
            healthScript.hp = healthScript.totalHealth;
        }
    }

    IEnumerator Attack()
    {
        if (playerController.intention && Input.GetKeyDown(playerController.abilities[0].code))
        {
            animator.SetLayerWeight(animator.GetLayerIndex("Attack Layer"), 1);
            animator.SetTrigger("Attack");
            yield return new WaitForSeconds(.9f);
        }
    }

    void SecretDance() {
        if (Input.GetKeyDown("t"))
        {
            animator.SetTrigger("Dance");
        }
    }

    void GettingHit()
    {

    }
}
