/*
 * Authoring asset for the video minigame: real hints with answer options, a separate list of fake
 * hints, and a text shown on a wrong pick. Magnifiers look up their entry by id, and shown strings
 * are stored as translation keys and localized when read.
 */
using I2.Loc;
using UnityEngine;
using Talrafen.GameState;
using Utilities = Talrafen.Minigame.Utilities;

namespace Talrafen.Minigame {
  [CreateAssetMenu(fileName = "MinigameVideoData", menuName = "WWW/Minigames/Video/VideoData", order = 0)]
  public class MinigameVideoData : ScriptableObject {
    [System.Serializable]
    public class HintOption {
      public Sprite option;
      [Tooltip("Description - has to be localization key!")]
      [SerializeField]
      private string description = "";
      public int points;

      public string Description {
        get {
          return new LocalizedString(description);
        }
      }
    }

    [System.Serializable]
    public class SpecialHintOption : HintOption {
      /// <summary>
      /// The special option replaces a normal option only when every listed item is owned; an empty
      /// list disables it.
      /// </summary>
      public GameState.GameStateItem[] itemsToUnlockHint;
      /// <summary>
      /// Index into the array returned by GetRandomOptions, so it must be below the length of that
      /// array.
      /// </summary>
      public int replaceOptionIndex;
    }

    public abstract class HintBase {
      [Header("Base Settings")]
      public string id;
      [Tooltip("Title - has to be localization key!")]
      [SerializeField]
      private string title = "";
      public string Title {
        get {
          return new LocalizedString(title);
        }
      }
    }
    [System.Serializable]
    public class Hint : HintBase {
      [SerializeField]
      public HintOption[] options;
      [Header("Special Option")]
      public SpecialHintOption specialOption;

      public HintOption[] GetRandomOptions() {
        // Maps each index from Utilities.RandomRangeArray back to an option, so the result has as
        // many entries as that array.
        int[] randomIdxs = Utilities.RandomRangeArray(0, options.Length);
        HintOption[] randomOptions = new HintOption[randomIdxs.Length];
        for(int i = 0; i < randomOptions.Length; i++) {
          randomOptions[i] = options[randomIdxs[i]];
        }
        return randomOptions;
      }
    }
    [System.Serializable]
    public class WrongHint : HintBase {
    }

    [SerializeField]
    private string textOnWrongChoice = "";

    public string TextOnWrongChoice {
      get {
        return new LocalizedString(textOnWrongChoice);
      }
    }

    public Hint[] hints;
    public WrongHint[] wrongHints;
  }
}
