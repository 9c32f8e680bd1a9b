/*
 * Opens a dialog for the serialized actor with the config's credit entries, in white and without a
 * choice.
 */
using UnityEngine;

public class CreditsBehaviour : MonoBehaviour
{
    [SerializeField]
    private ActorId _actorId;
    
    public void ShowCredits()
    {
        DialogData dialogData = new DialogData(_actorId, Game.GameConfig.Credits, Color.white, null);
        Game.UIController.ShowDialog(dialogData);
    }
}
