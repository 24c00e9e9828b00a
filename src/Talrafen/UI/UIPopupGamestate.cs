/*
 * Turns quest state changes into popups in a UIPopupContainer and keeps the Webby button's
 * exclamation mark updated. Each change refreshes the mark first, then skips quests of kind
 * SKIP_NOTIFICATION and inactive ones. A started quest gets a popup without a clip, but only while
 * it is unseen. A completed quest gets a popup with the completion sound, and other states show
 * nothing.
 */
using I2.Loc;
using UnityEngine;
using Talrafen.GameState;

namespace Talrafen.UI
{
    public class UIPopupGamestate : AbstractGameStateQuestChangeListener
    {
        [SerializeField] private UIPopupContainer _container;
        [SerializeField] private Sprite _questIconStarted;
        [SerializeField] private Color _questIconStartedColor;
        [SerializeField] private Sprite _questIconCompleted;
        [SerializeField] private Color _questIconCompletedColor;
        [SerializeField] private WebbyMenuButton _webbyButton;
        [SerializeField] private AudioClip _questCompletedSoundEffect;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void OnQuestChange(GameStateQuest quest, GameStateQuest.Status status)
        {
            // Runs before the filters, so even skipped or inactive quests update the mark.
            _webbyButton.UpdateExclamationMark();

            if (quest.Kind == GameStateQuest.QuestKind.SKIP_NOTIFICATION)
            {
                return;
            }

            if (!GameStateQuest.IsActive(quest))
            {
                return;
            }

            switch (status.State)
            {
                case GameStateQuest.State.Started:
                    if (status.Unseen)
                    {
                        _container.AddPopup(_questIconStarted, _questIconStartedColor,
                            GetModifiedText(ScriptLocalization.General_QuestLog_Notification.StartedNotification,
                                quest.QuestName), null);
                    }

                    break;
                case GameStateQuest.State.Completed:
                    _container.AddPopup(_questIconCompleted, _questIconCompletedColor,
                        GetModifiedText(ScriptLocalization.General_QuestLog_Notification.CompletedNotification,
                            quest.QuestName), _questCompletedSoundEffect);
                    break;
            }
        }

        private string GetModifiedText(string text, string questName)
        {
            var modifiedText = text.Replace("{quest}", questName);
            // Texts over 25 characters are split at the last space in their first half. A
            // 30-character text has halfLength 15, and a space at index 10 yields characters 0–9,
            // a newline, then characters 11 onward. With no space in the first half, the text
            // stays on one line.
            const int maxCharsPerLine = 25;
            if (modifiedText.Length > maxCharsPerLine)
            {
                var halfLength = modifiedText.Length / 2;
                var lastSpaceIndex = modifiedText.Substring(0, halfLength).LastIndexOf(' ');
                if (lastSpaceIndex >= 0)
                {
                    return modifiedText.Substring(0, lastSpaceIndex) + System.Environment.NewLine +
                           modifiedText.Substring(lastSpaceIndex + 1);
                }
            }

            return modifiedText;
        }

        public override void OnAllQuestsChanged()
        {
            _webbyButton.UpdateExclamationMark();
        }
    }
}
