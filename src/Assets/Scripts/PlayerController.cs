/*
 * Reads input each frame and dispatches it to ability slots addressed by fixed index: 0 attack, 1
 * focus, 2 stop time, 3 and 4 the push and pull keys, 5 dash. Q switches between combat mode,
 * which reads dash, and push-and-pull mode, where holding either push key starts the effect and
 * FixedUpdate reapplies it each physics step. Timers scaled by timeMultiplier end focus and dash
 * immortality, and the same multiplier scales the camera's look speed.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour
{
    [SerializeField] CinemachineFreeLook cinemachineFreeLook;
    /// <summary>
    /// Holds 1 for push and -1 for pull, set by whichever key went down last.
    /// </summary>
    [HideInInspector] public int directionPushAndPull = 1;
    [HideInInspector] public Mana manaScript;
    [HideInInspector] public Health healthScript;
    [HideInInspector] public Rigidbody rb;
    [HideInInspector] public bool pushAndPull;
    [HideInInspector] public BoxScript currentTarget;
    Text intentText;
    public List<AbilitieAndCode> abilities;
    [HideInInspector] public float timerFocusTotal;
    float timerFocus;
    float pushAndPullCoolDown = 0.5f;
    [HideInInspector] public bool focusTrigger;
    bool endFocus;
    [HideInInspector] public float timeMultiplier;
    [HideInInspector] public float immortalityTimer;
    [HideInInspector] public bool dashing;
    [HideInInspector] public float xInput;
    [HideInInspector] public float zInput;
    public bool intention = true;
    Rigidbody currentTargetrb;
    [HideInInspector] public Vector3 transpassedCoordinate = Vector3.zero;
    [SerializeField] float animationTimer;
    PostProcessingController postProcessingController;

    void Start()
    {
        manaScript = GetComponent<Mana>();
        healthScript = GetComponent<Health>();
        rb = GetComponent<Rigidbody>();
        timeMultiplier = 1;
        intentText = GameObject.FindGameObjectWithTag("PushPullText").GetComponent<Text>();
        postProcessingController = Camera.main.GetComponent<PostProcessingController>();
        // A portal stores its destination and sets the flag before loading a scene. Clearing the
        // flag here applies the stored position only once.
        if (StoredTeleport.teleported)
        {
            healthScript.deathPos = StoredTeleport.position;
            StoredTeleport.teleported = false;
            transform.position = StoredTeleport.position;
        }
    }

    void Update()
    {
        zInput = Input.GetAxis("Vertical");
        xInput = Input.GetAxis("Horizontal");

        //abilities
        if (Input.GetKeyDown(KeyCode.Q))
        {
            intention = !intention;
        }
        if (intention)
        {
            if (Input.GetKeyDown(abilities[5].code))
            {
                abilities[5].ability.Effects(this); // dash
            }

            intentText.text = "Combat";
        }
        else
        {
            intentText.text = "Push And Pull";


            if (Input.GetKey(abilities[3].code) || Input.GetKey(abilities[4].code))
            {
                if (Input.GetKeyDown(abilities[3].code))
                {
                    directionPushAndPull = 1;
                }

                if (Input.GetKeyDown(abilities[4].code))
                {
                    directionPushAndPull = -1;
                }

                // The effect starts once per press, and pushAndPull hands repetition to
                // FixedUpdate. currentTargetrb is cached only if the effect set currentTarget, and
                // EndPushAndPull later uses it.
                if (!pushAndPull)
                {
                    abilities[3].ability.Effects(this); // push/pull
                    pushAndPull = true;
                    if (currentTarget != null)
                    {
                        currentTargetrb = currentTarget.GetComponent<Rigidbody>();
                    }

                }


            }
            else
            {
                EndPushAndPull();

            }
        }

        // Besides a key press, endFocus from Timer runs the focus ability again when its timer
        // expires. Each run restarts timerFocus from timerFocusTotal, and a press is ignored while
        // focusTrigger is true.
        if ((Input.GetKeyDown(abilities[1].code) && !focusTrigger) || endFocus) //Input Focus
        {
            abilities[1].ability.Effects(this);
            timerFocus = timerFocusTotal;
            endFocus = false;
        }

        if (Input.GetKeyDown(abilities[2].code))
        {
            abilities[2].ability.Effects(this); // stop time
        }

        //Timers

        Timer();

        //cam stuff
        cinemachineFreeLook.m_XAxis.m_MaxSpeed = 300f * timeMultiplier;
        // With timeMultiplier 0.5 the axes' max speeds become 150 and 1.
        cinemachineFreeLook.m_YAxis.m_MaxSpeed = 2f * timeMultiplier;

    }

    public void Attack()
    {
        abilities[0].ability.Effects(this);
    }

    void Timer()
    {
        if (timerFocus > 0)
        {
            // All timers count scaled time, so a multiplier of 0.5 makes them last twice as long.
            timerFocus -= Time.deltaTime * timeMultiplier;
        }
        else if (focusTrigger)
        {
            endFocus = true;
            focusTrigger = false;
        }

        if (immortalityTimer > 0)
        {
            immortalityTimer -= Time.deltaTime * timeMultiplier;
        }
        else
        {
            // Immortality is cleared only if a dash granted it.
            if (dashing) healthScript.immortality = false;
            dashing = false;
        }

        if (pushAndPullCoolDown > 0f)
        {
            pushAndPullCoolDown -= Time.deltaTime * timeMultiplier;
        }
    }

    void FixedUpdate()
    {
        if (pushAndPull)
        {
            abilities[3].ability.Effects(this);
        }

        // If the effect found no target, the flag drops here, and the next Update with a key still
        // held starts the effect again.
        if (currentTarget == null)
        {
            pushAndPull = false;
        }
    }

    public void EndPushAndPull()
    {
        (abilities[3].ability as PushAndPull2)?.EndPushAndPull();
        if (currentTarget != null)
        {
            currentTarget.Manipulation(false);
            if (currentTarget.CompareTag("Box"))
            {
                // Only boxes have their velocity zeroed, through the Rigidbody cached when the
                // press began.
                currentTargetrb.velocity = Vector3.zero;
            }
            currentTarget = null;


        }


    }
}
