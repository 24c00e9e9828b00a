/*
 * Magnifier for a real hint: after looking up its entry by hintID, GetOptions builds the option
 * set shown to the player and keeps it, so the index returned by the options dialog maps to points
 * and description through that same array.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.Minigame {
  public class MinigameVideoMagnifierReal : MinigameVideoMagnifierBase {
    MinigameVideoData.HintOption[] options;
    MinigameVideoData.Hint hint;

    public override void Initialize(MinigameVideoData data) {
      try {
        hint = data.hints.First(hint => hint.id == hintID);
      }
      catch(InvalidOperationException _) {
        Debug.LogError("Can't find a hint with name "+hintID+" in VideoData! If it's a wrong hint please leave the hintName blank");
      }
    }

    public override bool IsRealHint() {
      return true;
    }

    public override string GetTitle() {
      return hint.Title;
    }

    public bool HasSpecialOption() {
      return hint.specialOption.itemsToUnlockHint.Length > 0;
    }

    private bool IsSpecialOptionActive() {
      var itemsToCheckAgainst = hint.specialOption.itemsToUnlockHint;
      if(itemsToCheckAgainst.Length == 0) {
        return false;
      }

      // Every listed item must have a nonzero game-state value; the first zero stops the check.
      bool hasItems = true;
      foreach(var item in itemsToCheckAgainst) {
        if(GameState.GameStateItem.Get(item) == 0) {
          hasItems = false;
          break;
        }
      }
      return hasItems;
    }

    public MinigameVideoData.HintOption[] GetOptions() {
      // The special option is written into this copy, not into the hint's own options array.
      options = (MinigameVideoData.HintOption[])hint.GetRandomOptions().Clone();
      if(IsSpecialOptionActive()) {
        options[hint.specialOption.replaceOptionIndex] = hint.specialOption;
      }
      return options;
    }

    public int GetOptionPoints(int optionIdx) {
      // Reads from the set stored by the last GetOptions call, so GetOptions must come first.
      return options[optionIdx].points;
    }

    public string GetOptionDescription(int optionIdx) {
      return options[optionIdx].Description;
    }
  }
}
