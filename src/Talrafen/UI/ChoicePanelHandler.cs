/*
 * Refills a panel with one choice button per number, in an order taken from a random index array,
 * and switches all of those buttons' interactability at once.
 */
using I2.Loc;
using System.Collections.Generic;
using Talrafen.Minigame;
using UnityEngine;

namespace Talrafen.UI
{
    public class ChoicePanelHandler : MonoBehaviour
    {
        [SerializeField]
        private GameObject choiceButtonPrefab;

        [SerializeField]
        private GameObject choicePanel;

        private List<Minigame1x1Choice> currentChoices = new List<Minigame1x1Choice>();

        public void SetChoices(int[] choices)
        {
            foreach (Transform child in choicePanel.transform)
            {
                // Skips this component's own transform in case the handler sits under the panel.
                // Destroy is deferred to the end of the frame.
                if (child != transform)
                    Destroy(child.gameObject);
            }
            // Clearing the list keeps SetInteractability from touching buttons that are being
            // destroyed.
            currentChoices.Clear();

            int[] orderOfChoices = Utilities.RandomRangeArray(0, choices.Length);

            for (int i = 0; i < choices.Length; i++)
            {
                Minigame1x1Choice minigameChoice = Instantiate(choiceButtonPrefab, choicePanel.transform).GetComponent<Minigame1x1Choice>();
                // orderOfChoices supplies, for each slot, which value of choices that button
                // shows.
                minigameChoice.SetChoice(choices[orderOfChoices[i]]);
                currentChoices.Add(minigameChoice);
            }
        }

        public void SetInteractability(bool isInteractable)
        {
            foreach (Minigame1x1Choice minigameChoice in currentChoices)
            {
                minigameChoice.SetInteractable(isInteractable);
            }
        }

    }

}
