/*
 * Opens the NPC's dialog for the current level in its configured text colour. Actors in the NPC
 * range also get a kill-or-cancel choice, whose kill option hands this object to the player's Kill
 * component.
 */
using UnityEngine;

public class NPCBehaviour : MonoBehaviour
{
    public ActorId ActorId;

    public void StartDialog()
    {
        NpcLevelConfig levelConfig = Game.CurrentLevelConfig.GetNpcLevelConfig(ActorId);
        NpcConfig config = Game.GameConfig.GetNpcConfig(ActorId);

        Choice choice = null;

        if (Game.GameConfig.IsNpc(ActorId))
        {
            choice = new Choice(Game.GameConfig.KillOrLeaveText, Game.GameConfig.KillText, GoToKill, Game.GameConfig.CancelText);
        }

        DialogData dialogData = new DialogData(ActorId, levelConfig.Dialog,
        config.TextColor, choice);
        
        Game.UIController.ShowDialog(dialogData);
    }

    private void GoToKill()
    {
        Kill kill = Game.Player.GetComponent<Kill>();
        kill.KillNPC(gameObject);
    }
}
