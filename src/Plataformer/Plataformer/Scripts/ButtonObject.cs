/*
 * While the player is within range, this button plays its dialogue every frame. Pressing F
 * activates the Triggers component for buttonTime seconds, and Update switches it off afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonObject : MonoBehaviour
{
    Triggers trigger;
    GameObject player;
    int counter;
    [SerializeField]
    private float range;
    [SerializeField]
    GameObject interactButton;
    [SerializeField]
    private float buttonTime;
    private float timer;
    [SerializeField]
    DialogController dialogueController;
    // Start is called before the first frame update
    void Start()
    {
        trigger = GetComponent<Triggers>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

        // The trigger stays active while timer counts down. For example, with buttonTime 2 it goes
        // inactive on the first frame after about two seconds.
        if (timer > 0.0f)
            timer -= Time.deltaTime;
        else
            trigger.active = false;

        if (Vector3.Distance(transform.position, player.transform.position) < range)
        {
            dialogueController?.SayDialogue();

            if (Input.GetKeyDown(KeyCode.F))
            {
                trigger.active = true;
                timer = buttonTime;
            }
        }
    }

}
