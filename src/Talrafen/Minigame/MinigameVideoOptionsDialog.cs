/*
 * Builds one button per option, showing each option's sprite, and reports the clicked button's
 * position in the list through OptionSubmitted before hiding itself. That position matches the
 * index in the array given to ShowDialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    public class MinigameVideoOptionsDialog : MonoBehaviour
    {
        [SerializeField]
        private Transform optionContainer;
        [SerializeField]
        private GameObject optionButtonPrefab;

        List<GameObject> optionsList = new List<GameObject>();
        public System.Action<int> OptionSubmitted = (int a) => { };

        public void ShowDialog(MinigameVideoData.HintOption[] options) {
            // Removes buttons from any earlier showing so that the container and optionsList start
            // over together.
            foreach (Transform child in optionContainer) {
                Destroy(child.gameObject);
            }

            optionsList.Clear();

            for (int i = 0; i < options.Length; i++) {
                MinigameVideoData.HintOption option = options[i];
                GameObject optionButton = Instantiate(optionButtonPrefab.gameObject, optionContainer.transform);
                optionsList.Add(optionButton);
                optionButton.GetComponent<Button>().onClick.AddListener(
                    () => OnOptionClick(optionButton)
                );
                // GetComponentInChildren checks the button's own object first, so the sprite goes
                // to the button's own Image if it has one.
                optionButton.GetComponentInChildren<Image>(true).sprite = option.option;
            }

            this.gameObject.SetActive(true);
        }

        private void OnOptionClick(GameObject selectedOption) {
            OptionSubmitted(optionsList.FindIndex((GameObject option) => option == selectedOption));
            this.gameObject.SetActive(false);
        }
    }
}
