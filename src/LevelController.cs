/*
 * Loads the current level's scene additively with player movement off, then shows that level's
 * intro once the scene has loaded. On the first level the intro waits for the UI start action,
 * with game over wired to reload Main; on later levels it shows at once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    void Start()
    {
        Game.GameModel.IsPlayerMovementEnabled = false;
        
        // Stays subscribed until destroyed, so every level loaded later by StartNextLevel also
        // reaches OnSceneLoaded.
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene(Game.CurrentLevelConfig.SceneName, LoadSceneMode.Additive);
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Loads of any other scene are ignored by this name check.
        if (scene.name.Equals(Game.CurrentLevelConfig.SceneName))
        {
            if (Game.GameController.IsFirstLevel)
            {
                Game.UIController.SetGameOverAction(RestartGame);
                Game.UIController.SetGameStartAction(OnGameStarted);
                
            }
            else
            {
                ShowIntroDialog();
            }
        }
    }

    private void RestartGame()
    {
        // Single mode closes every open scene, this one included, when Main loads.
        SceneManager.LoadScene("Main", LoadSceneMode.Single);
    }
    private void OnGameStarted()
    {
        ShowIntroDialog();
    }

    void ShowIntroDialog()
    {
        Game.AudioController.PlayCurchBell();
        Game.UIController.ShowDialog(new DialogData(ActorId.Player,
            Game.CurrentLevelConfig.IntroductionText, Game.GameConfig.PlayerConfigConfig.PlayerTextColor, null));
    }
}
