/*
 * Inspector-editable dialogue line that pairs an author with multi-line content.
 */
using UnityEngine;

[System.Serializable]
public struct DialogueMessage
{
    public string author;
    [TextArea] public string content;

    public DialogueMessage(string author, string content)
    {
        this.author = author;
        this.content = content;
    }
}
