/*
 * Draws one numbered icon per round and recolors icons to mark the active round or a right or
 * wrong answer. Initialize must be called first; it rebuilds the icon list from scratch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame {
  public class RoundsPanelHandler : MonoBehaviour {
    [SerializeField]
    private Color rightAnswer = Color.green;
    [SerializeField]
    private Color wrongAnswer = Color.red;
    [SerializeField]
    private Color activeColor = Color.red;
    [SerializeField]
    private GameObject roundsIconPrefab;
    [SerializeField]
    private GameObject roundsPanel;

    private List<Image> roundsIcons = new List<Image>();
    public void Initialize(int numRounds) {
      foreach (Transform child in roundsPanel.transform) {
        Destroy(child.gameObject);
      }
      roundsIcons.Clear();

      for (int i = 0; i < numRounds; i++) {
        GameObject icon = Instantiate(roundsIconPrefab, roundsPanel.transform);
        roundsIcons.Add(icon.GetComponent<Image>());

        TMPro.TMP_Text iconText = icon.GetComponentInChildren<TMPro.TMP_Text>();
        if (iconText != null) {
          // Icon i is labeled i+1, so round index 0 shows 1.
          iconText.SetText((i + 1).ToString());
        }
      }
    }
    public void SetIcon(int roundIndex, bool wasRightAnswer) {
      // Indexes at or past the icon count are ignored; with 5 rounds, index 5 changes nothing.
      if (roundIndex < roundsIcons.Count) {
        roundsIcons[roundIndex].color = wasRightAnswer ? rightAnswer : wrongAnswer;
      }
    }
    public void SetActiveQuestion(int roundIndex) {
      if (roundIndex < roundsIcons.Count) {
        roundsIcons[roundIndex].color = activeColor;
      }
    }
  }
}
