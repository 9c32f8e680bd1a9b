/*
 * Forwards UI requests to the three views it references: dialogs go to the dialog view, the
 * game-start action to the start view, and game-over display and restart action to the game-over
 * view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIController:
/// Contains references and methods related to UI elements
/// </summary>
public class UIController : MonoBehaviour
{
    /// <summary>
    /// Public because NPCMovement reads it to check whether a dialog is open.
    /// </summary>
    [SerializeField] public DialogView _dialogView;
    [SerializeField] private StartView _startView;
    [SerializeField] private GameOverView _gameOverView;

    public void ShowDialog(DialogData dialogData)
    {
        _dialogView.ShowText(dialogData);
    }

    public void SetGameStartAction(Action gameStartAction)
    {
        _startView.SetFadeOutAction(gameStartAction);
    }

    public void ShowGameOver()
    {
        _gameOverView.Show();
    }

    public void SetGameOverAction(Action gameOverAction)
    {
        _gameOverView.SetRestartAction(gameOverAction);
    }
}
