/*
 * ScriptableObject describing one level: its scene name, the actor whose killing wins it, the
 * intro dialog and the per-NPC dialog.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "Configuration/LevelConfiguration")]
public class LevelConfig : ScriptableObject
{
    [Header("General")] 
    public string SceneName;
    [Header("General")] 
    public ActorId KillTarget;

    [Header("Introduction")]
    public List<DialogEntry> IntroductionText;
    
    
    
    [Header("NPC List")]
    public List<NpcLevelConfig> NpcList;
    
    public NpcLevelConfig GetNpcLevelConfig(ActorId npcId)
    {
        // The first match wins; a missing actor is logged with the current level's scene name, and
        // null is returned.
        NpcLevelConfig config = NpcList.Find(config => { return config.ActorId.Equals(npcId); });

        if (config == null)
        {
            Debug.LogError(npcId + " missing in " + Game.CurrentLevelConfig.SceneName);
        }
        
        return config;
    }
}
