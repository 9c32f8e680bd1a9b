/*
 * Bundles what a dialog display needs: the actor who started it, the ordered entries, the default
 * text colour and an optional choice, all fixed at construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogData
{
    public DialogData(ActorId initiatorId, List<DialogEntry> dialogList, Color defaultColor, Choice choice = null)
    {
        InitiatorId = initiatorId;
        DialogList = dialogList;
        DefaultTextColor = defaultColor;
        Choice = choice;
    }

    public ActorId InitiatorId { get; private set; } 
    public List<DialogEntry> DialogList { get; private set; } 
    public Color DefaultTextColor { get; private set; } 
    public Choice Choice { get; private set; }
}
