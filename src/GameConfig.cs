/*
 * ScriptableObject asset holding game-wide settings: dialog timing and choice texts, player and
 * NPC configs, the ordered level list, credits, start and game-over texts, and the actor range
 * treated as NPCs.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Configuration/GameConfiguration")]
public class GameConfig : ScriptableObject
{
    [Header("Dialog")]
    public DialogConfig DialogConfig;
    public string KillOrLeaveText;
    public string KillText;
    public string CancelText;
    
    public Color ChoiceTextColor;

    [Header("Player")]
   public PlayerConfig PlayerConfigConfig;
   public List<NpcConfig> NpcConfigs;
   
   [Header("Level")]
   public List<LevelConfig> LevelConfigs;
   
   [Header("Credits")]
   public List<DialogEntry> Credits;
   
   [Header("Start Text")]
   [TextArea]
   public string StartViewText;
   
   [Header("GameOver Text")]
   [TextArea]
   public string GameOverText;

   [Header("Npc")]
   public int FirstActorId = 2;
   public int LastActorId = 99;
   

   
    public NpcConfig GetNpcConfig(ActorId actorId)
    {
        // The first matching Id wins; with no match, the null result is logged and returned to the
        // caller.
        NpcConfig config = NpcConfigs.Find(config => { return config.Id.Equals(actorId); });

        if (config == null)
        {
            Debug.LogError(actorId + " missing in GameConfig.NpcConfig list");
        }
        
        return config;
    }

    public bool IsNpc(ActorId dialogEntryNpc)
    {
        // The check is inclusive: with the defaults 2 and 99, actor values 2 and 99 count as NPCs,
        // while 1 and 100 do not.
        return dialogEntryNpc >= (ActorId) Game.GameConfig.FirstActorId &&
               dialogEntryNpc <= (ActorId) Game.GameConfig.LastActorId;
    }
}
