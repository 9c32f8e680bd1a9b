/*
 * Static shortcuts to the shared model, its configs and scene objects found by tag. None of them
 * caches: every read queries the model or calls FindWithTag again. Each tagged object must
 * therefore exist in a loaded scene when it is read, and repeated use is better kept in a local.
 */
using UnityEngine;


public static class Game
{
    public static GameModel GameModel => GameModel.Instance;
    public static GameConfig GameConfig => GameModel.Instance.GetGameConfig();
    public static LevelConfig CurrentLevelConfig => GameModel.Instance.GetCurrentLevelConfig();
    public static UIController UIController => GameObject.FindWithTag(Tag.UI_CONTROLLER).GetComponent<UIController>();
    public static GameController GameController => GameObject.FindWithTag(Tag.GAME_LOADER).GetComponent<GameController>();
    
    public static GameObject Player => GameObject.FindWithTag(Tag.PLAYER);
    public static GameObject CameraBounds => GameObject.FindWithTag(Tag.CAMERA_BOUNDS);
    public static Transform MoveTarget => GameObject.FindWithTag(Tag.MOVE_TARGET).transform;
    public static Light DirectionalLight => GameObject.FindWithTag(Tag.DIRECTIONAL_LIGHT).GetComponent<Light>();
    public static AudioController AudioController => GameObject.FindWithTag(Tag.AUDIO_CONTROLLER).GetComponent<AudioController>();

   
}
