using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Rigidbody movement relative to camera yaw, with multi-jump and a noclip flying mode.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
    [HideInInspector]
    public int numberOfJumps { get; private set; }
    [HideInInspector]
    public bool jump { get; private set; }

    [SerializeField]
    private int maxNumberOfJumps = 2;
    [SerializeField]
    private float GroundDis = 2f;
    [SerializeField]
    private float playerSpeed = 10.0f;
    private float noClipSpeed = 5.0f;
    [SerializeField]
    private float jumpForce = 1.0f;
    [SerializeField]
    private float gravityScale = 5.0f;
    Rigidbody rb;
    PlayerController playerController;
    [SerializeField]
    private Transform cameraTransform;

    [HideInInspector]
    public bool canMove = true;

    private bool noClip;

    private ParticleSystem ps;
    private bool emitingParticles;

    private void Start()
    {
        jump = false;
        noClip = false;
        rb = gameObject.GetComponent<Rigidbody>();
        playerController = GetComponent<PlayerController>();
        ps = GetComponentInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {

        // The jump is latched here in Update and consumed in FixedUpdate, so a press made on a
        // frame with no physics step is kept.
        if ((Input.GetButtonDown("Jump") && OnGround()) || (Input.GetButtonDown("Jump") && numberOfJumps < maxNumberOfJumps))
        {
            jump = true;
        }

        // The counter resets whenever the ground ray hits within GroundDis.
        if(OnGround()) numberOfJumps = 0;
    }

    private void FixedUpdate()
    {
        if (!PauseMenuBehaviour.isPaused && !playerController.dashing)
        {
            float currentSpeedHorizontal = Input.GetAxis("Horizontal");
            float verticalMove = Input.GetAxis("Vertical");
            if (noClip == false)
            {
                // Input is scaled by fixedDeltaTime and the current vertical velocity is kept, so
                // falling and jumps carry over. For example, axis 1, speed 10 and step 0.02 give
                // 0.2 units/s.
                rb.velocity = new Vector3(currentSpeedHorizontal * playerSpeed, 0, verticalMove * playerSpeed) * Time.fixedDeltaTime + new Vector3(0, rb.velocity.y, 0);

                // Rotating by the camera's yaw makes forward input follow the camera.
                rb.velocity = Quaternion.AngleAxis(cameraTransform.rotation.eulerAngles.y, Vector3.up) * rb.velocity;
                rb.velocity.Normalize();

                if (jump && numberOfJumps < maxNumberOfJumps)
                {
                    numberOfJumps++;
                    jump = false;
                    // Vertical velocity is zeroed before the impulse, so an air jump gets full
                    // height regardless of fall speed.
                    rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                    rb.AddForce(new Vector3(0, jumpForce, 0), ForceMode.Impulse);
                    if (ps != null && emitingParticles)
                    {
                        ps.Play();
                        Debug.Log("Particle");
                    }
                }

                if (rb.useGravity)
                {
                    // This is added on top of built-in gravity. With mass 1 and gravityScale 5,
                    // the total downward acceleration is 6 times gravity.
                    rb.AddForce(gravityScale * Physics.gravity);
                }

                Vector3 lookDir = new Vector3(rb.velocity.normalized.x, 0, rb.velocity.normalized.z);

                transform.LookAt(transform.position + lookDir * 2, Vector3.up);
            }
            else if (currentSpeedHorizontal != 0 || verticalMove != 0 || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.LeftShift))
            {
                float v = 0;
                if (Input.GetKey(KeyCode.Space))
                {
                    v = jumpForce;
                }
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    v = -jumpForce;
                }
                Vector3 dir = Vector3.Normalize(transform.right * currentSpeedHorizontal + transform.forward * verticalMove);
                transform.position += new Vector3(dir.x * (noClipSpeed * Time.fixedDeltaTime), v * Time.fixedDeltaTime, dir.z * (noClipSpeed * Time.fixedDeltaTime));
            }
        }
    }

    private bool OnGround()
    {
        bool b = Physics.Raycast(transform.position, Vector3.down, out RaycastHit floor, GroundDis);
        // Hits tagged Bridge count as not grounded. This path returns before emitingParticles is
        // updated.
        if(floor.collider != null)
        {
            if(floor.collider.gameObject.CompareTag("Bridge"))
            {
                return false;
            }
        }
        emitingParticles = b;
        return b;
    }

    /// <summary>
    /// In noclip the body is kinematic and gravity is off.
    /// </summary>
    public void SetNoClip(bool state)
    {
        rb.useGravity = !state;
        rb.isKinematic = state;
        noClip = state;
    }
}
