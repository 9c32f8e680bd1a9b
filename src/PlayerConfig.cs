/*
 * The player's sprite and the colour used for the player's dialog text.
 */
using UnityEngine;

[System.Serializable]
public class PlayerConfig
{
    public Sprite PlayerSprite;
    public Color PlayerTextColor;
}
