/*
 * Logs every dialogue message sent by any DialogController and remembers the sending controller.
 * Pressing P restarts that controller's queue through Talk.
 */
using UnityEngine;

public class DialogTester : MonoBehaviour
{
    public DialogController controller;

    void Start()
    {
        DialogController.dialogSkipped += DialogController_dialogSkipped; ;
    }

    private void DialogController_dialogSkipped(DialogueMessage text, DialogController controller)
    {
        Debug.Log(text);
        this.controller = controller;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            this.controller.Talk();
        }
    }
}
