/*
 * One actor's dialog entries within a single level.
 */
using System.Collections.Generic;

[System.Serializable]
public class NpcLevelConfig
{
    public ActorId ActorId;
    public List<DialogEntry> Dialog;
}
