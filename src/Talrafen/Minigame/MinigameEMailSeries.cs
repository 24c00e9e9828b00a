/*
 * Runs a quiz over a shuffled series of email or chat messages, each made of dropdown lines the
 * player must set correctly. Awake decides how many messages to ask and shuffles them;
 * SetupEmailData picks the email or chat layout and rebuilds the dropdowns. Submit validates every
 * dropdown, then after a delay either shows a wrong-answer panel, which Retry dismisses, or marks
 * the message solved. After a solved message it waits for the outro panel to close and goes on to
 * the next unsolved one. The minigame closes with 100 once all are solved, and ProgressUpdated
 * reports the solved fraction.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Events;

using TMPro;

using I2.Loc;

using Talrafen.Navigation;
using Talrafen.GameState;

namespace Talrafen.Minigame
{
    public class MinigameEMailSeries : MinigameCanvas
    {
        public const string ID = "emailseries";

        [SerializeField] List<MinigameEMailData> datas;
        [SerializeField] int rounds;
        [SerializeField] EMailDropdown emailDropdownPrefab;
        [SerializeField] EMailDropdown chatDropdownPrefab;

        [Header("References")]
        [SerializeField] EMailDropdown lineSubjectEmail;
        [SerializeField] EMailDropdown lineSenderEmail;
        [SerializeField] GameObject lineContainerEmail;

        [SerializeField] EMailDropdown lineSenderChat;
        [SerializeField] GameObject lineContainerChat;

        [SerializeField] GameObject[] objectsEmail;
        [SerializeField] GameObject[] objectsChat;

        [Header("Feedback")]
        [SerializeField] RectTransform webbyPanel;
        [SerializeField] TMP_Text webbyTextField;
        [SerializeField] string wrongText;

        float endGameDelay = 2f;

        [SerializeField] public UnityEvent<float> ProgressUpdated;


        private bool isSubmitted;
        List<EMailDropdown> dropdowns = new List<EMailDropdown>();
        MinigameEMailData currentEmailData;

        int currentEmailIdx;
        int numEmails; // how many emails should be asked

        ContentType currentContentType;
        bool evaluating;

        bool[] correctAnsweredEmails;
        public override string MinigameID => ID;

        public string WrongText => new LocalizedString(wrongText);

        //--------------------------------------------------------------------------------------------
        private void Awake()
        {
            // rounds <= 0  means, play all stages
            numEmails = rounds <= 0 ?
                datas.Count :
                Mathf.Min(rounds, datas.Count);

            // numEmails is set before shuffling, so the messages asked are the first numEmails of
            // the shuffled list. For example, rounds 3 with 5 entries asks 3, and rounds 0 asks
            // all 5.
            Shuffle(datas);
            currentEmailIdx = 0;
            correctAnsweredEmails = new bool[numEmails];

            LoadCurrentEmail();
            SetupEmailData(datas[0]);
        }

        private static void Shuffle<T>(List<T> array)
        {
            int n = array.Count;
            while (n > 1)
            {
                // Each pass lowers n and swaps position n with a random index below it;
                // Random.Range with ints excludes its upper bound.
                var k = Random.Range(0, n-- - 1);
                (array[n], array[k]) = (array[k], array[n]);
            }
        }

        private void LoadCurrentEmail()
        {
            // Only indices below numEmails are loaded, not the whole data list.
            if (currentEmailIdx >= 0 && currentEmailIdx < numEmails)
            {
                currentEmailData = datas[currentEmailIdx];
                SetupEmailData(currentEmailData);
                return;
            }

            Debug.LogError("Can't load email, index out of Range");
        }

        private void SetupEmailData(MinigameEMailData data)
        {
            // A subject line that is missing, blank or just "-" selects the chat layout; for
            // example, subject "-" gives CHAT.
            currentContentType = data.SubjectLine != null
                && data.SubjectLine.Text != null
                && data.SubjectLine.Text.Trim() != string.Empty
                && data.SubjectLine.Text.Trim() != "-" ? ContentType.EMAIL : ContentType.CHAT;

            // Rebuilt for each message: header dropdowns first, then one instantiated line per
            // data entry; EndWithDelay checks exactly this list.
            dropdowns.Clear();

            Transform parent;
            EMailDropdown prefab;

            switch(currentContentType)
            {
                case ContentType.EMAIL:
                    parent = lineContainerEmail.transform;
                    
                    lineSubjectEmail.SetData(data.SubjectLine);
                    lineSenderEmail.SetData(data.SenderLine);

                    dropdowns.Add(lineSubjectEmail);
                    dropdowns.Add(lineSenderEmail);

                    prefab = emailDropdownPrefab;
                    break;

                case ContentType.CHAT:
                    parent = lineContainerChat.transform;
                    
                    lineSenderChat.SetData(data.SenderLine);
                    dropdowns.Add(lineSenderChat);

                    prefab = chatDropdownPrefab;
                    break;

                default:
                    return;
            }

            // Removes the line dropdowns left by the previous message before the new ones are
            // instantiated.
            foreach(Transform child in parent)
            {
                Destroy(child.gameObject);
            }

            foreach(var line in data.Lines)
            {
                var dropdown = Instantiate(prefab, parent);
                dropdown.SetData(line);

                dropdowns.Add(dropdown);
            }

            foreach(GameObject gameObject in objectsEmail)
            {
                gameObject.SetActive(currentContentType == ContentType.EMAIL);
            }

            foreach(GameObject gameObject in objectsChat)
            {
                gameObject.SetActive(currentContentType == ContentType.CHAT);
            }

            ShowIntro();
        }

        //--------------------------------------------------------------------------------------------

        public void Submit()
        {
            // Blocks repeat submissions until Retry or LoadNextEmail clears the flag.
            if (isSubmitted) return;

            isSubmitted = true;
            StartCoroutine(EndWithDelay());
        }
        
        private void ShowWrongPanel()
        {
            SoundPlayer.PlayOneShot(wrongSound);
            webbyTextField.SetText(WrongText);
            webbyPanel.gameObject.SetActive(true);
        }

        private IEnumerator EndWithDelay()
        {
            var hasWon = true;
            // Every dropdown is locked and validated, with no early exit on a wrong one, so each
            // shows its result.
            foreach(EMailDropdown dropdown in dropdowns)
            {
                dropdown.SetInteractable(false);
                dropdown.Validate();

                if(!dropdown.IsCorrect())
                {
                    hasWon = false;
                }
            }

            yield return new WaitForSeconds(endGameDelay);

            if(hasWon)
            {
                PlayCorrectSound();

                correctAnsweredEmails[currentEmailIdx] = true;
                ShowOutro();   

                // Polls once a second until the outro panel is closed elsewhere, and only then
                // goes on.
                while(webbyPanel.gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(1f);
                }
            }
            else
            {
                // isSubmitted stays true here, so the player needs Retry before submitting again.
                ShowWrongPanel();
                yield break;
            }

            UpdateProgress();

            if(HasAllAnswersRight())
            {
                CloseWithScore(100);
                yield break;
            }

            // Load next email
            do
            {
                // Steps forward cyclically to the next unsolved message; the loop ends because
                // HasAllAnswersRight just returned false. For example, with 3 messages solved as
                // [true, false, true], index 2 goes to 0, skips it and stops at 1.
                currentEmailIdx = (currentEmailIdx + 1) % numEmails;
            } while (correctAnsweredEmails[currentEmailIdx]);

            LoadNextEmail();
        }

        private void LoadNextEmail()
        {
            isSubmitted = false;
            // The header dropdowns are reused across messages, so they get OnIndexChanged(0) and
            // are re-enabled; line dropdowns are rebuilt by LoadCurrentEmail.
            lineSubjectEmail.OnIndexChanged(0);
            lineSenderEmail.OnIndexChanged(0);
            lineSenderChat.OnIndexChanged(0);

            lineSubjectEmail.SetInteractable(true);
            lineSenderEmail.SetInteractable(true);
            lineSenderChat.SetInteractable(true);

            LoadCurrentEmail();
        }

        private bool HasAllAnswersRight()
        {
            for(var i=0; i < correctAnsweredEmails.Length; i++)
            {
                if(!correctAnsweredEmails[i]) return false;
            }

            return true;
        }

        private void UpdateProgress()
        {
            // Multiplying by 1f forces float division; 2 of 4 solved gives 0.5.
            var progress = correctAnsweredEmails.Count(b => b) * 1f / numEmails;
            ProgressUpdated?.Invoke(progress);
        }

        public void Retry()
        {
            isSubmitted = false;

            foreach(EMailDropdown dropdown in dropdowns)
            {
                dropdown.SetInteractable(true);
            }

            webbyPanel.gameObject.SetActive(false);
        }

        //--------------------------------------------------------------------------------------------

        private void ShowIntro()
        {
            // With no intro, the panel keeps whatever state it had.
            if(currentEmailData.Intro == null) return;
            
            webbyTextField.SetText(currentEmailData.Intro);
            webbyPanel.gameObject.SetActive(true);            
        }

        private void ShowOutro()
        {
            if(currentEmailData.Outro == null) return;

            webbyTextField.SetText(currentEmailData.Outro);
            webbyPanel.gameObject.SetActive(true);
        }

        private enum ContentType
        {
            EMAIL,
            CHAT
        }
    }
}
