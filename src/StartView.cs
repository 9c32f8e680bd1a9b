using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartView : MonoBehaviour
{
    [SerializeField] private Text _startViewText;
    [SerializeField] private CanvasGroup _canvasGroup;

    private Action _fadeOutAction;
    private bool _isStartScreenDismissed;

    public void SetFadeOutAction(Action fadeOutAction)
    {
        _fadeOutAction = fadeOutAction;
    }

    void Start()
    {
        _startViewText.text = Game.GameConfig.StartViewText;
    }

    void Update()
    {
        if (Input.anyKeyDown && !_isStartScreenDismissed)
        {
            // Set at once so key presses during the fade don't start another fade.
            _isStartScreenDismissed = true;
            _canvasGroup.DOFade(0.0f, 1.5f).OnComplete(OnFadeOut);
        }
    }

    private void OnFadeOut()
    {
        // Runs only after the 1.5 second fade completes; SetFadeOutAction must have been called by
        // then.
        _fadeOutAction();
    }
}
