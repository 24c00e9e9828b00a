/*
 * Shows one e-mail line as a dropdown. SetData fills the label and options from an EMailLine and
 * records which option indexes are correct. IsCorrect compares the current selection with that
 * list. While the player picks, OnIndexChanged tints the dropdown and toggles the icon, and
 * Validate later replaces that tint with the right or wrong color. Every instance reports
 * selection changes through one shared static callback.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Talrafen.Minigame
{
    public class EMailDropdown : MonoBehaviour
    {
        [SerializeField]
        private TMP_Dropdown dropdown;

        [SerializeField]
        private TMP_Text dropdownText;

        [SerializeField]
        private Image xIcon;
        
        [SerializeField]
        private Color wrongColor = Color.red;
        
        [SerializeField]
        private Color rightColor = Color.green;

        [SerializeField]
        private Color suspiciousColor = new Color(0.4196078f, 0.5137255f, 0.9372549f);

        [SerializeField]
        private Color originalColor = new Color(0.7098039f, 0.7568628f, 0.9647059f);
        
        /// <summary>
        /// Holds indexes into the options from the last SetData call; a line may mark several
        /// options correct, and if none is marked, IsCorrect always returns false.
        /// </summary>
        private List<int> correctIds = new List<int>();

        /// <summary>
        /// Starts as an empty handler, so Invoke works with no subscribers; because it is static it
        /// carries changes from every instance, which is why the sender is passed along.
        /// </summary>
        public static System.Action<EMailDropdown, int> SelectedIndexChanged = (a, b) => { };

        private void Awake()
        {
        }

        public void SetData(MinigameEMailData.EMailLine line)
        {
            // Cleared first so a reused dropdown keeps no indexes from an earlier line.
            this.correctIds.Clear();
            this.dropdownText.SetText(line.Text);

            List<TMP_Dropdown.OptionData> optionsData = new List<TMP_Dropdown.OptionData>();
            for (var i = 0; i < line.Options.Length; i++)
            {
                Minigame.MinigameEMailData.Option option = line.Options[i];
                optionsData.Add(new TMP_Dropdown.OptionData(option.Text));
                if (option.correct)
                {
                    this.correctIds.Add(i);
                }
            }
            
            this.dropdown.ClearOptions();
            this.dropdown.AddOptions(optionsData);
        }

        public void SetInteractable(bool isInteractable)
        {
            this.dropdown.interactable = isInteractable;
        }

        public bool IsCorrect()
        {
            // Example: options [A, B, C] with B and C marked give correctIds {1, 2}, so selecting
            // C (value 2) is correct and selecting A (value 0) is not.
            return this.correctIds.Contains(this.dropdown.value);
        }

        public void Validate()
        {
            this.dropdown.image.color = this.IsCorrect() ? this.rightColor : this.wrongColor;
        }

        public void OnIndexChanged(int index)
        {
            EMailDropdown.SelectedIndexChanged.Invoke(this, index);
            
            // Index 0 counts as the untouched choice: any other index shows the icon and the
            // suspicious tint, and going back to 0 restores the original color.
            xIcon.gameObject.SetActive(index != 0);
            this.dropdown.image.color = 
                index == 0 ? 
                    this.originalColor : 
                    this.suspiciousColor;
        }

        public void ResetColor()
        {
            this.dropdown.image.color = this.originalColor;
        }

        public int GetSelectedIndex()
        {
            return this.dropdown.value;
        }
    }
}
