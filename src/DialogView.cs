/*
 * Shows a dialog box that scales open, types out each entry of a DialogData with DOTween's DOText,
 * and can end with a yes/no choice. ShowText resets state and either opens the box, whose open
 * tween then calls ContinueText, or continues at once if the box is already open. Update then
 * sends input to ContinueText or HandleChoices each frame. A non-null _dialogData marks an active
 * dialog, while _isDialogRunning stays true until the close tween finishes, so ShowText is ignored
 * while the box is still shrinking.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is responsible for displaying the text and choices of a dialog.
/// </summary>
public class DialogView : MonoBehaviour {

	[SerializeField] private Text _dialogText;
	[SerializeField] private GameObject _choiceContainer;
	[SerializeField] private Text _positiveText;
	[SerializeField] private Text _negativeText;
	[SerializeField] private Image _npcImage;
	[SerializeField] private Image _playerImage;
	[SerializeField] private GameObject _continueTextContainer;

	private DialogData _dialogData;
	/// <summary>
	/// Full-size scale captured in Awake; IsDialogOpen compares against it exactly.
	/// </summary>
	private Vector3 _dialogOpenScale;
	private Tween _openDialogTween;
	private Tweener _dialogTextTween;
	/// <summary>
	/// Index of the next DialogList entry to type.
	/// </summary>
	private int _currentDialogEntry;
	private bool _isDialogRunning;
	private bool _isChoiceActive;

	private void Awake() {
		_npcImage.gameObject.SetActive(false);
		_playerImage.gameObject.SetActive(false);
		_dialogOpenScale = transform.localScale;
		// Starts hidden at zero scale so the first OpenDialog grows the box into view.
		transform.localScale = Vector3.zero;
	}

	private System.Collections.IEnumerator Wait() {
		yield return new WaitForSeconds(1);
	}

	public void Update() {
		if (_dialogData != null) {
			// Choice keys only work once the choice buttons are visible; while the question is
			// still typing, Interact goes to ContinueText, which finishes the typing.
			if (IsChoiceHandlingPossible())
				HandleChoices();
			else if (Input.GetButtonDown("Interact"))
				ContinueText();
		}
	}

	private bool IsChoiceHandlingPossible() {
		return _isChoiceActive && _choiceContainer.activeSelf;
	}

	private void HandleChoices() {
		if (Input.GetButtonDown("Submit")) {
			Game.AudioController.PlayClick();
			_dialogData.Choice.PositiveAction();
			CloseDialog();
		}
		// With all entries shown and the choice visible, ContinueText closes the dialog, so Cancel
		// closes it without calling PositiveAction.
		if (Input.GetButtonDown("Cancel")) {
			Game.AudioController.PlayClick();
			ContinueText();
		}
	}

	public void ShowText(DialogData dialogData) {
		// Because && binds tighter than ||, this rejects a call when a dialog is active or still
		// closing, and when there is neither an entry nor a choice to show.
		if (_dialogData != null || dialogData.DialogList.Count == 0 && dialogData.Choice == null || _isDialogRunning)
			return;
		_isDialogRunning = true;
		_dialogData = dialogData;
		_currentDialogEntry = 0;
		_isChoiceActive = false;
		_choiceContainer.SetActive(false);
		_dialogText.text = string.Empty;
		// disable portraits
		_playerImage.gameObject.SetActive(false);
		_npcImage.gameObject.SetActive(false);

		// disable continue symbol
		_continueTextContainer.gameObject.SetActive(false);

		// An already full-size box shows the first entry now; otherwise it appears from the open
		// tween's completion callback.
		if (!IsDialogOpen())
			OpenDialog();
		else
			ContinueText();
	}

	private void ContinueText() {
		// if there is a running tween, we can skip the text animation by completing the tween
		if (_dialogTextTween != null && _dialogTextTween.IsPlaying()) {
			Game.AudioController.PlayClick();
			_dialogTextTween.Complete();
			// If the skipped text was the choice question, the choice buttons are shown here as
			// well.
			if (_isChoiceActive && !_choiceContainer.activeSelf)
				_choiceContainer.SetActive(true);
			return;
		}

		// After the last entry, the dialog closes if there is no choice or the choice is already
		// visible; otherwise the question is typed.
		if (_currentDialogEntry >= _dialogData.DialogList.Count) {
			if (_dialogData.Choice == null || _isChoiceActive && _choiceContainer.activeSelf)
				CloseDialog();
			else {
				// disable portraits
				_continueTextContainer.SetActive(false);
				_playerImage.gameObject.SetActive(false);
				_npcImage.gameObject.SetActive(false);
				_positiveText.text = _dialogData.Choice.PositiveText;
				_negativeText.text = _dialogData.Choice.CancelText;
				_isChoiceActive = true;
				_dialogText.text = string.Empty;
				_dialogText.color = Game.GameConfig.ChoiceTextColor;
				Game.AudioController.PlayClick();
				// Typing time is DisplayTextInSeconds per 160 characters, scaled by the question
				// length, with linear easing so each character takes equal time.
				_dialogTextTween = _dialogText
					.DOText(_dialogData.Choice.Question,
						Game.GameConfig.DialogConfig.DisplayTextInSeconds / 160 * _dialogData.Choice.Question.Length)
					.SetEase(Ease.Linear)
					.OnComplete(() => {
						// Showing the buttons only after typing ends keeps
						// IsChoiceHandlingPossible false until then.
						_choiceContainer.SetActive(true);
					});
			}
		} else {
			_dialogText.text = string.Empty;
			_continueTextContainer.SetActive(true);
			var currentDialogEntry = _dialogData.DialogList[_currentDialogEntry];
			UpdateTextColor(currentDialogEntry.ActorId);
			UpdatePortraits(_dialogData.InitiatorId, currentDialogEntry.ActorId);
			Game.AudioController.PlayClick();
			_dialogTextTween = _dialogText
				.DOText(currentDialogEntry.Text,
					Game.GameConfig.DialogConfig.DisplayTextInSeconds / 160 * currentDialogEntry.Text.Length)
				.SetEase(Ease.Linear);
			// Advanced after the tween starts, so the next ContinueText types the following entry.
			_currentDialogEntry += 1;
		}
	}

	/// <summary>
	/// Object entries share the player's text color; ids that are neither player, object nor NPC
	/// use the dialog's default color.
	/// </summary>
	private void UpdateTextColor(ActorId dialogEntryActorId) {
		if (dialogEntryActorId == ActorId.Player)
			_dialogText.color = Game.GameConfig.PlayerConfigConfig.PlayerTextColor;
		else if (dialogEntryActorId == ActorId.Object)
			_dialogText.color = Game.GameConfig.PlayerConfigConfig.PlayerTextColor;
		else if (Game.GameConfig.IsNpc(dialogEntryActorId))
			_dialogText.color = Game.GameConfig.GetNpcConfig(dialogEntryActorId).TextColor;
		else
			_dialogText.color = _dialogData.DefaultTextColor;
	}

	private void UpdatePortraits(ActorId initiator, ActorId overrideId) {
		// An entry's own actor wins over the initiator unless it is None.
		var currentActor = overrideId != ActorId.None ? overrideId : initiator;
		if (currentActor == ActorId.Player) {
			_playerImage.sprite = Game.GameConfig.PlayerConfigConfig.PlayerSprite;
			_playerImage.gameObject.SetActive(true);
			_npcImage.gameObject.SetActive(false);
		}
		else {
			// The NPC portrait stays hidden when GetNpcConfig returns null or the config has no
			// portrait sprite.
			var active = true;
			var npc = Game.GameConfig.GetNpcConfig(currentActor);
			if (npc == null) 
				active = false;
			var sprite = npc != null ? npc.NpcPortrait : null;
			if (sprite == null) 
				active = false;
			if(active)
				_npcImage.sprite = sprite;
			_playerImage.gameObject.SetActive(false);
			_npcImage.gameObject.SetActive(active);
		}
	}

	public bool IsDialogOpen() {
		// Exact equality means any scale mid-tween counts as closed.
		return transform.localScale.Equals(_dialogOpenScale);
	}

	public void OpenDialog() {
		GameModel.Instance.IsPlayerMovementEnabled = false;
		_dialogText.color = _dialogData.DefaultTextColor;
		// Grows from zero regardless of the current scale.
		transform.localScale = Vector3.zero;
		_openDialogTween = transform.DOScale(_dialogOpenScale, Game.GameConfig.DialogConfig.OpenAnimationDuration);
		_openDialogTween.OnComplete(OnOpenDialogTweenComplete);
	}

	private void OnOpenDialogTweenComplete() {
		ContinueText();
	}

	private void CloseDialog() {
		// Clearing _dialogData stops Update from handling input at once, while _isDialogRunning
		// stays true until OnDialogClosed.
		_dialogData = null;
		_isChoiceActive = false;
		_openDialogTween = transform.DOScale(Vector3.zero, Game.GameConfig.DialogConfig.CloseAnimationDuration).OnComplete(OnDialogClosed);
	}

	private void OnDialogClosed() {
		_isDialogRunning = false;
		GameModel.Instance.IsPlayerMovementEnabled = true;
	}
}
