/*
 * Runs a find-the-clue minigame: clicking a magnifier opens a yes/no prompt, a confirmed real hint
 * opens a choice of options, and a confirmed fake one costs a point. Each answer shows a text
 * dialog, and once the progress handler reports no hints left, closing that dialog ends the game
 * with score 100 and shows the win panel. currentMagnifier carries the clicked magnifier from the
 * click through the later dialog callbacks.
 */
using Talrafen.Navigation;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.Minigame {
  public class MinigameVideo : MinigameCanvas {

    public override string MinigameID => null;

    [Header("Settings")]
    [SerializeField]
    private MinigameVideoData videoData;
    [Header("References")]
    [SerializeField]
    private YesNoDialog yesNoDialog;
    [SerializeField]
    private MinigameVideoOptionsDialog optionsDialog;
    [SerializeField]
    private MinigameVideoTextDialog textDialog;
    [SerializeField]
    private Transform magnifierContainer;
    [SerializeField]
    private GameObject winPanel;

    private MinigameVideoProgressHandler progressHandler;

    private MinigameVideoMagnifierBase currentMagnifier;

    void Awake() {
      progressHandler = GetComponent<MinigameVideoProgressHandler>();

      MinigameVideoMagnifierBase[] magnifiers = magnifierContainer.GetComponentsInChildren<MinigameVideoMagnifierBase>();

      var hintsToFind = 0;
      var pointsToMax = 0;
      
      foreach(var magnifier in magnifiers) {
        magnifier.Initialize(videoData);
        if(magnifier.IsRealHint()) {
          // Max score counts 2 per real hint, or 3 when it has a special option; two plain hints
          // and one special give 2+2+3 = 7 points over 3 hints.
          pointsToMax += ((MinigameVideoMagnifierReal)magnifier).HasSpecialOption() ? 3 : 2;
          hintsToFind++;
        }
      }

      progressHandler.Initialize(pointsToMax, hintsToFind);
    }

    private void OnEnable() {
      // OnClicked is static and shared by all magnifiers, so the handler is removed again in
      // OnDisable.
      MinigameVideoMagnifierBase.OnClicked += HandleMagnifierClicked;
      yesNoDialog.PressedButton += OnYesNoDialogResult;
      textDialog.PressedButton += OnTextDialogFinished;
      optionsDialog.OptionSubmitted += HandleOption;
    }

    private void OnDisable() {
      MinigameVideoMagnifierBase.OnClicked -= HandleMagnifierClicked;
      yesNoDialog.PressedButton -= OnYesNoDialogResult;
      textDialog.PressedButton -= OnTextDialogFinished;
      optionsDialog.OptionSubmitted -= HandleOption;
    }

    private void HandleMagnifierClicked(MinigameVideoMagnifierBase magnifier) {
      currentMagnifier = magnifier;
      yesNoDialog.ShowDialog(currentMagnifier.GetTitle());
    }

    /// <summary>
    /// A No answer does nothing and leaves currentMagnifier set until the next click replaces it.
    /// </summary>
    private void OnYesNoDialogResult(bool isYes) {
      if(isYes) {
        if(currentMagnifier.IsRealHint()) {
          HandleRealHint();
        }
        else {
          HandleFakeHint();
        }
      }
    }

    private void HandleRealHint() {
      var magnifier = (MinigameVideoMagnifierReal)currentMagnifier;
      optionsDialog.ShowDialog(magnifier.GetOptions());
    }

    private void HandleOption(int optionIdx) {
      var magnifier = (MinigameVideoMagnifierReal)currentMagnifier;
      var points = magnifier.GetOptionPoints(optionIdx);
      var description = magnifier.GetOptionDescription(optionIdx);
      
      progressHandler.AddPoints(points);

      // Only a positive score removes the magnifier and counts the hint as found; a zero or
      // negative option keeps it clickable for another try, though its points still apply.
      if(points > 0) {
        PlayCorrectSound();
        Destroy(currentMagnifier.gameObject);
        progressHandler.IncrementHintsFound();
      }
      else {
        PlayWrongSound();
      }

      HandleTextDialog(description);

      currentMagnifier = null;
    }

    private void HandleTextDialog(string text) {
      textDialog.ShowDialog(text);
    }

    private void OnTextDialogFinished() {
      if(!progressHandler.HasHintsLeft()) {
        CloseWithScore(100);
        winPanel.SetActive(true);
      }
    }

    private void HandleFakeHint() {
      PlayWrongSound();
      Destroy(currentMagnifier.gameObject);
      progressHandler.AddPoints(-1);

      currentMagnifier = null;

      HandleTextDialog(videoData.TextOnWrongChoice);
    }
  }
}
