/*
 * Tank-style movement: the vertical axis drives the CharacterController along the facing direction
 * and the horizontal axis turns the object.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 3f;
    public float rotateSpeed = 3f;
    public CharacterController ch;
    public Animator animator;

    void Start()
    {
        ch = GetComponent<CharacterController>();
    }

    void Update()
    {
        float distanceX = Input.GetAxis("Horizontal");
        float distanceZ = Input.GetAxis("Vertical");
        
        
        
        ch.SimpleMove(moveSpeed * distanceZ * transform.forward);
        // rotateSpeed is in degrees per second; with full input and a value of 3, the object turns
        // 3 degrees each second.
        transform.Rotate(0, rotateSpeed * distanceX * Time.deltaTime, 0f);
    }
}
