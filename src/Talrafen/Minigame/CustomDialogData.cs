/*
 * Asset for one dialog line: it pairs a character asset with a text translation key and passes the
 * character's name, prefab and sprite through, so CustomDialog reads everything from one entry.
 */
using I2.Loc;
using Talrafen.Util;
using UnityEngine;

namespace Talrafen.Minigame {
  [CreateAssetMenu(fileName = "CustomDialogData", menuName = "WWW/Minigames/Shared/CustomDialogData", order = 1)]
  public class CustomDialogData : ScriptableObject {

    [Header("Dialog Character")]
    [SerializeField]
    private CustomDialogCharacterData tutorialCharacter;

    [Space]

    [Tooltip("Translation Key - Tutorial text")]
    [SerializeField]
    private string text;

    /// <summary>
    /// Not serialized; it is filled on the first read of VoiceOverClip and kept once loaded.
    /// </summary>
    private AudioClip voiceOverClip;

    /// <summary>Translations: General/Characters - Name of the character.</summary>
    public string ActorName {
      get {
        return tutorialCharacter.ActorName;
      }
    }

    /// <summary>Translations: MinigameTutorial/Dialogs - Tutorial text.</summary>
    public string Text {
      get {
        return new LocalizedString(text);
      }
    }

    public GameObject ActorPrefab {
      get {
        return tutorialCharacter.ActorPrefab;
      }
    }

    public AudioClip VoiceOverClip {
      get {
        // Loads from Resources with a path built from the localized text and the character name; a
        // failed load leaves the field null, so the next read tries again.
        if(voiceOverClip == null) {
          voiceOverClip = Resources.Load<AudioClip>(new LocalizedString(text).GetAudioClipPath(tutorialCharacter.ActorName));
        }
        return voiceOverClip;
      }
    }

    public Sprite ActorSprite {
      get {
        return tutorialCharacter.ActorSprite;
      }
    }
    
  }
}
