/*
 * Opens a dialog with no entries and a quit/cancel choice for the serialized actor; Exit is passed
 * as the choice's callback and asks GameController to quit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExitBehaviour : MonoBehaviour
{
    [SerializeField]
    private ActorId _actorId;
    
    public void ExitGame()
    {
        Choice choice = new Choice("Quit the game?", "Quit", Exit, "Cancel");
        
        DialogData dialogData = new DialogData(_actorId,
            new List<DialogEntry>(), Color.white, choice);
        Game.UIController.ShowDialog(dialogData);
    }

    private void Exit()
    {
        Game.GameController.QuitGame();
    }
}
