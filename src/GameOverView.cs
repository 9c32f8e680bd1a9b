/*
 * Game-over screen that starts transparent with the text from the game config. Show fades it in
 * over 1.5 seconds with DOTween. Only after the fade completes does the first key press run the
 * action set by SetRestartAction.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverView : MonoBehaviour
{
    [SerializeField] private Text _gameOverViewText;
    [SerializeField] private CanvasGroup _canvasGroup;

    private Action _anyKeyPressedAction;
    private bool _isCompletelyVisible;
    private bool _isAnyKeyPressed;

    public void SetRestartAction(Action restartAction)
    {
        _anyKeyPressedAction = restartAction;
    }

    void Start()
    {
        _canvasGroup.alpha = 0;
        _gameOverViewText.text = Game.GameConfig.GameOverText;
    }

    void Update()
    {
        if (Input.anyKeyDown && _isCompletelyVisible && !_isAnyKeyPressed)
        {
            // Setting the flag before invoking keeps later key presses from running the action
            // again.
            _isAnyKeyPressed = true;
            _anyKeyPressedAction();
        }
    }

    public void Show()
    {
        _canvasGroup.DOFade(1.0f, 1.5f).OnComplete(OnFadeIn);
    }

    private void OnFadeIn()
    {
        _isCompletelyVisible = true;
    }
}
