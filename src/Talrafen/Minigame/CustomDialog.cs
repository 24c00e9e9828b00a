/*
 * Shows an ordered list of dialog entries one at a time: each entry's actor name, text, sprite and
 * 3D actor, plus its voice clip when one is available. StartDialog resets to the first entry and
 * each OnDialogClick advances one, ending with DialogDone and optional self-deactivation.
 */
using System.Collections.Generic;
using System.Linq;
using Talrafen.Util;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talrafen.Minigame {
  public class CustomDialog : MonoBehaviour {
    [SerializeField]
    private bool autoStart = false;
    [SerializeField]
    private List<CustomDialogData> dialogData;

    [Space]
    [Header("3D Representation")]
    [SerializeField]
    [Tooltip("The character prefab to display in tutorial message if none is set in Tutorial Data")]
    private GameObject defaultActorPrefab;
    [SerializeField]
    private Transform actorTransform;

    [Space]
    [SerializeField]
    private AudioSource voiceOverAudioSource;

    [Space]
    [SerializeField]
    private UnityEvent DialogDone;
    [SerializeField]
    private bool disableSelfOnDone = true;

    [Space]
    [Header("Message Box References")]
    [SerializeField]
    private TMP_Text actorNameTextField;
    [SerializeField]
    private TMP_Text dialogMessageTextField;
    [SerializeField]
    private Image actorImage;
    private int currentDialogIndex = 0;
    /// <summary>
    /// Last spawned actor prefab; the model is rebuilt only when the next entry's prefab differs
    /// from it.
    /// </summary>
    private GameObject currentActorPrefab;

    private void Awake() {

    }

    /// <summary>
    /// With autoStart set, the dialog restarts from the first entry on every enable.
    /// </summary>
    private void OnEnable() {
      if (autoStart) {
        StartDialog();
      }
    }

    public void StartDialog() {
      currentDialogIndex = 0;
      // An empty list ends at once, so DialogDone still fires without indexing the list.
      if (!dialogData.Any()) {
        RaiseDialogDone();
        return;
      }

      PlayCurrentDialogMessage();
    }

    private void PlayCurrentDialogMessage() {
      CustomDialogData currentDialogData = dialogData[currentDialogIndex];

      // An entry without its own actor prefab falls back to defaultActorPrefab.
      GameObject newCharPrefab = currentDialogData.ActorPrefab ? currentDialogData.ActorPrefab : defaultActorPrefab;

      if (newCharPrefab != currentActorPrefab) {
        foreach (Transform child in actorTransform) {
          Destroy(child.gameObject);
        }
        currentActorPrefab = newCharPrefab;
        Instantiate(newCharPrefab, actorTransform);
      }

      actorNameTextField.text = currentDialogData.ActorName;
      dialogMessageTextField.text = currentDialogData.Text;
      actorImage.sprite = currentDialogData.ActorSprite;

      if (currentDialogData.VoiceOverClip) {
        voiceOverAudioSource.PlayOneShot(currentDialogData.VoiceOverClip);
      }
    }

    public void OnDialogClick() {
      currentDialogIndex++;
      voiceOverAudioSource.Stop();

      // With 3 entries, the third click moves the index from 2 to 3, which equals Count, so the
      // dialog ends.
      if(currentDialogIndex == dialogData.Count) {
        RaiseDialogDone();
        return;
      }
      PlayCurrentDialogMessage();
    }

    private void RaiseDialogDone() {
      DialogDone?.Invoke();

      if (disableSelfOnDone)
        gameObject.SetActive(false);
    }
  }
}
