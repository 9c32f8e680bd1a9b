/*
 * Holds a prompt's question, the label and action for the positive answer, and the cancel label;
 * only the constructor sets these properties.
 */
using System;

public class Choice
{
    public Choice(string question, string positiveText, Action positiveAction, string cancelText)
    {
        Question = question;
        PositiveText = positiveText;
        PositiveAction = positiveAction;
        CancelText = cancelText;
    }

    public string Question { get; private set; }
    public string PositiveText { get; private set; }
    public Action PositiveAction { get; private set; }
    public string CancelText { get; private set; }
}
