/*
 * Runs the e-mail check minigame. Awake fills the fixed subject and sender dropdowns, builds one
 * dropdown per body line under lineContainer, and keeps all of them in one list. Submit starts a
 * coroutine that locks and validates every dropdown and waits. It then closes with full score if
 * all are correct, or shows the end panel with Retry hooked to its close event. Retry unlocks the
 * dropdowns so the player can change answers and submit again.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Talrafen.Minigame
{
    public class MinigameEMail : MinigameCanvas
    {
        #region Constants
        
        public const string ID = "email";
        
        #endregion
        
        #region Inspector

        [SerializeField]
        private MinigameEMailData data;
        
        [SerializeField]
        private EMailDropdown emailDropdownPrefab;
        
        [Header("References")]
        [SerializeField]
        private EMailDropdown lineSubject;
        [SerializeField]
        private EMailDropdown lineSender;
        [SerializeField]
        private GameObject lineContainer;
        
        #endregion

        #region Private Fields

        private bool isSubmitted;

        private float endGameDelay = 2f;
        
        private List<EMailDropdown> dropdowns = new List<EMailDropdown>();

        #endregion
        
        #region Properties
        
        public override string MinigameID => ID;
        
        #endregion
        
        #region Unity
        
        private void Awake()
        {
            this.lineSubject.SetData(this.data.SubjectLine);
            this.lineSender.SetData(this.data.SenderLine);
            
            // Clears any rows already in the container before building. lineSubject and lineSender
            // must not sit under lineContainer, or they would be destroyed here.
            foreach (Transform child in this.lineContainer.transform)
            {
                Destroy(child.gameObject);
            }

            this.dropdowns.Clear();
            this.dropdowns.Add(lineSubject);
            this.dropdowns.Add(lineSender);
            
            foreach (MinigameEMailData.EMailLine line in this.data.Lines)
            {
                EMailDropdown dropdown = Instantiate(this.emailDropdownPrefab, this.lineContainer.transform);
                dropdown.SetData(line);
                this.dropdowns.Add(dropdown);
            }
        }

        #endregion
        
        #region Minigame Logic
        
        public void Submit()
        {
            // Blocks repeated submits until Retry clears the flag.
            if (this.isSubmitted) { return; }

            this.isSubmitted = true;
            
            StartCoroutine(EndWithDelay());
        }

        private IEnumerator EndWithDelay()
        {
            //Validate Dropdowns
            bool hasWon = true;

            // There is no early exit, so every dropdown is validated and each shows its right or
            // wrong color.
            foreach (EMailDropdown dropdown in dropdowns)
            {
                dropdown.SetInteractable(false);
                dropdown.Validate();

                if (!dropdown.IsCorrect())
                {
                    hasWon = false;
                }
            }
            
            yield return new WaitForSeconds(this.endGameDelay);
            
            if (hasWon)
            {
                CloseWithScore(100);
            }
            else
            {
                // Subscribed only on a loss and removed first thing in Retry, so repeated failures
                // never stack handlers.
                panelContainer.OnCloseGame += Retry;
                panelContainer.ShowEndPanel(false);
            }
        }

        private void Retry()
        {
            panelContainer.OnCloseGame -= Retry;
            this.isSubmitted = false;

            foreach (EMailDropdown dropdown in dropdowns)
            {
                dropdown.SetInteractable(true);
            }
            
            panelContainer.HideEndPanel();
        }
        
        #endregion
    }
}
