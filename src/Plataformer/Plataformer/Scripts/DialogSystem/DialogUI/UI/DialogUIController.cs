using TMPro;
using UnityEngine;

public class DialogUIController : MonoBehaviour
{
    public TextMeshProUGUI textObject; //para ser exibido no UI Text
    public float maxTimer = 5.0f;
    private float timer;
    private bool txtTicked;

    void Awake()
    {
        //assinatura do evento.
        DialogController.dialogSkipped += DialogController_dialogSkipped;
        // The first countdown starts on Awake, before any message arrives.
        timer = maxTimer;
    }

  

    /// <summary>
    /// Exibe o diálogo na interface.
    /// </summary>
    /// <param name="msg">O diálogo a ser exibido.</param>
    /// <param name="controller">Controladordiálogo.</param>
    private void DialogController_dialogSkipped(DialogueMessage msg, DialogController controller)
    {
        if (textObject != null)
        {
            if (string.IsNullOrEmpty(msg.author))
                textObject.text = msg.content;
            else
                textObject.text = $"{msg.author} : {msg.content}";
            // Each message restarts the countdown, so the text stays up for maxTimer seconds after
            // the latest one.
            timer = maxTimer;
            txtTicked = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The timer restarts on every expiry. Only text shown since the last expiry is cleared.
        if (timer <= 0)
        {
            timer = maxTimer;
            if (txtTicked)
            {
                txtTicked = false;
                textObject.text = string.Empty;
            }
        }
        else
            timer -= Time.deltaTime;
    }
}
