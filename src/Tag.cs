/// <summary>
/// String values grouped as component, game object and other tag names for the UI controller,
/// loader, player, camera bounds, move target, light and audio controller.
/// </summary>
public class Tag
{
    // Component Tags
    public static string UI_CONTROLLER = "UIController";
    public static string GAME_LOADER = "GameLoader";
    public static string PLAYER = "Player";
    
    // Gameobject Tags
    public static string CAMERA_BOUNDS = "CameraBounds";
    public static string MOVE_TARGET = "MoveTarget";
    
    // Other tags
    public static string DIRECTIONAL_LIGHT = "DirectionalLight";

    public static string AUDIO_CONTROLLER = "AudioController";
}
