/*
 * Per-actor data shared across levels: id, name, portrait and dialog text colour.
 */
using UnityEngine;

[System.Serializable]
public class NpcConfig
{
   public ActorId Id;
   public string Name;
   public Sprite NpcPortrait;
   public Color TextColor;
}
