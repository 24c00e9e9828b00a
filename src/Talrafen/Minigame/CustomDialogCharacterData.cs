/*
 * Asset holding one dialog character: a name stored as a translation key, a 3D prefab and a
 * sprite, which CustomDialogData reads for each dialog entry.
 */
using I2.Loc;
using UnityEngine;

namespace Talrafen.Minigame {
  [CreateAssetMenu(fileName = "CustomDialogCharacterData", menuName = "WWW/Minigames/Shared/CustomDialogCharacterData", order = 0)]
  public class CustomDialogCharacterData : ScriptableObject {

    [Tooltip("Translation Key - Name of the character")]
    [SerializeField]
    private string actorName;
    [SerializeField]
    private GameObject actor3DPrefab;
    [SerializeField]
    private Sprite actorSprite;
    /// <summary>Translations: General/Characters - Name of the character.</summary>
    public string ActorName {
      get {
        // Passes the stored key through LocalizedString, so callers get the localized name rather
        // than the key.
        return new LocalizedString(actorName);
      }
    }

    public GameObject ActorPrefab {
      get {
        return actor3DPrefab;
      }
    }

    public Sprite ActorSprite {
      get {
        return actorSprite;
      }
    }
  }
}
