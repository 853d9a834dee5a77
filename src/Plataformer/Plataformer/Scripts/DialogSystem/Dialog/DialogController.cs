using System.Collections.Generic;
using UnityEngine;

public class DialogController : MonoBehaviour
{
    public delegate void DialogCallback(DialogueMessage msg, DialogController controller);
    public delegate void DialogStateCallback(DialogState state, DialogController controller);
    public static event DialogCallback dialogSkipped;
    public static event DialogStateCallback dialogStateChanged;
    public enum DialogState { NotStated, Started, Finished }

    /// <summary>
    /// Diálogos a ser exibidos
    /// </summary>
    public List<DialogueMessage> dialogs = new List<DialogueMessage>();
    /// <summary>
    /// Fila de diálogos.
    /// </summary>
    private Queue<DialogueMessage> dialogsQueue = new Queue<DialogueMessage>();
    public DialogueMessage currentDialogue { get; private set; }
    public bool dialogFinished => this.dialogState == DialogState.Finished;
    public DialogState dialogState { get; private set;}

    /// <summary>
    /// The queue is filled at Start, so later edits to dialogs need another Talk call.
    /// </summary>
    void Start()
    {
        this.Talk();
    }

    /// <summary>
    /// Se houver diálogos, enfileira o próximo na ordem.
    /// </summary>
    public void NextDialogue()
    {
        // Removes the head and shows it; Finished is raised only when that was the last message.
        if (dialogsQueue.Count > 0)
        {
            this.DoDialogue(dialogsQueue.Dequeue()); //apenas remove o primeiro da fila.
        }
    }

    /// <summary>
    /// Função que irá disparar o diálogo e os eventos que são associados.
    /// </summary>
    /// <param name="content">O conteúdo do diálogo.</param>
    private void DoDialogue(DialogueMessage content)
    {
        // State events fire only on change, so Started is not raised again mid-sequence.
        this.TriggerStateChange(DialogState.Started);
        this.currentDialogue = content;
        this.TriggerNextDialog(content);
        if (dialogsQueue.Count == 0)
            this.TriggerStateChange(DialogState.Finished);
    }

    /// <summary>
    /// Shows the head without removing it. Repeated calls repeat the same message, and Finished is
    /// never raised from here because the queue never shrinks.
    /// </summary>
    public void SayDialogue()
    {
        if (dialogsQueue.Count > 0)
            this.DoDialogue(dialogsQueue.Peek());
    }
        
    /// <summary>
    /// Usa a lista de diálogos para preencher a fila e iniciar o disparo dos diálogos individuais.
    /// </summary>
    public void Talk()
    {
        dialogsQueue.Clear(); //limpa a fila, permite reiniciar o processo.
        if (dialogs.Count > 0)
        {
            // Messages are queued in list order, so the first dequeue yields dialogs[0].
            for (int i = 0; i < dialogs.Count; i++)
            {
                dialogsQueue.Enqueue(dialogs[i]); //enfileira em ordem inversa, com isso, o primeiro dequeue terá o primeiro conteúdo.
            }
        }
    }

    /// <summary>
    /// Emite um diálogo manualmente
    /// </summary>
    /// <param name="text">O diálogo a ser emitido.</param>
    public static void Talk(DialogueMessage text)
    {
        // The sender is null here, so handlers must accept a null controller.
        dialogSkipped?.Invoke(text, null); //dispara evento de diálogo passado.
    }

    /// <summary>
    /// Limpa a fila de diálogos e termina o processo. 
    /// e aguarda o próximo diálogo.
    /// </summary>
    public void End()
    {
        dialogsQueue.Clear();
        this.TriggerStateChange(DialogState.Finished);
        // default leaves author and content null. Listeners receive this empty message so they can
        // blank their display.
        currentDialogue = default;
        dialogSkipped?.Invoke(currentDialogue, this);
    }

    private void TriggerStateChange(DialogState newState)
    {
        // Raising the same state twice is silent; only a real change reaches listeners.
        if (dialogState != newState)
        {
            dialogState = newState;
            dialogStateChanged?.Invoke(newState, this); //dispara evento de mudança de estado.

        }
    }

    void TriggerNextDialog(DialogueMessage txt)
    {
        dialogSkipped?.Invoke(txt, this);
    }
}
