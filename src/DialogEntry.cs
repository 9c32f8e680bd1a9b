/*
 * One serializable line of dialog: the speaking actor and its multi-line text.
 */
using UnityEngine;

[System.Serializable]
public class DialogEntry
{
    public ActorId ActorId;

    [TextArea] public string Text;
}
