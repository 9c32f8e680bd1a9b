/// <summary>
/// Lazily created single instance that holds the game config from Setup, the current level config
/// and the player-movement flag. Both configs stay null until set, and Game's properties read
/// through this instance.
/// </summary>
public class GameModel
{
    private static GameModel instance;
    private GameConfig _gameConfig;

    private LevelConfig _levelConfig;

    private GameModel()
    {
    }

    public static GameModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameModel();
            }

            return instance;
        }
    }
    
    public bool IsPlayerMovementEnabled { get; set; }

    public GameConfig GetGameConfig()
    {
        return _gameConfig;
    }

    public LevelConfig GetCurrentLevelConfig()
    {
        return _levelConfig;
    }

    public void Setup(GameConfig gameConfig)
    {
        _gameConfig = gameConfig;
    }

    public void SetCurrentLevelConfig(LevelConfig levelConfig)
    {
        _levelConfig = levelConfig;
    }

  
}
