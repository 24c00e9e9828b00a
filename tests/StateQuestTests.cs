/*
 * Drives quest state through parent and sub-quest rules, item requirements, hints and unseen
 * flags, listener notification, and the popups that announce quest changes. Starting a parent
 * starts its sub-quests unless that is disabled. The parent completes once its sub-quests are
 * finished, failed ones included, unless told otherwise, and it then starts its next quests.
 * Counters of completed main and side quests follow each completed quest's kind.
 */
using Talrafen.GameState;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Talrafen.GameState.GameStateQuest;
using QState = Talrafen.GameState.GameStateQuest.State;

namespace Talrafen.Tests
{
    public class StateQuestTests : StateTest
    {
        [Fact]
        public void CompletingSubquestsCompletesTheParentAndStartsNextQuests()
        {
            var a = Quest("a", ("kind", QuestKind.SIDE));
            var b = Quest("b");
            var c = Quest("c");
            var next = Quest("next");
            var main = Quest("main", ("kind", QuestKind.MAIN), ("subQuests", new[] { a, b, c }), ("nextQuests", new[] { next }));
            StartQuest(main);
            Assert.Equal((QState.Started, QState.Started), (Get(a), Get(c)));

            // Trace: a completes and b fails, so main stays started. Completing c finishes the
            // set, so main completes and next starts. That counts one main and one side quest.
            CompleteQuest(a);
            FailQuest(b);
            Assert.Equal(QState.Started, Get(main));
            CompleteQuest(c);
            Assert.Equal((QState.Completed, QState.Failed, QState.Started), (Get(main), Get(b), Get(next)));
            Assert.Equal((1, 1), (CompletedMainQuests, CompletedSideQuests));
            Assert.False(IsActive(main));
        }

        [Fact]
        public void ParentOptionsAndHeldItemDecideStartAndCompletion()
        {
            var a = Quest("a");
            // With auto-start disabled, sub-quest a stays NotStarted until it is started by hand.
            // Completing a alone then completes the parent, even though b was never started.
            var manual = Quest("manual", ("subQuests", new[] { a, Quest("b") }), ("_disableAutoStartSubquests", true));
            StartQuest(manual);
            Assert.Equal(QState.NotStarted, Get(a));
            StartQuest(a);
            CompleteQuest(a);
            Assert.Equal(QState.Completed, Get(manual));

            var c = Quest("c");
            // With _isCompletedBySubquests false, the parent stays started after its only
            // sub-quest completes.
            var kept = Quest("kept", ("subQuests", new[] { c }), ("_isCompletedBySubquests", false));
            StartQuest(kept);
            CompleteQuest(c);
            Assert.Equal(QState.Started, Get(kept));

            // The key is held before the quest starts. Completing the quest succeeds and counts it
            // as a main quest.
            var key = Item("key");
            GameStateItem.Acquire(key);
            var open = Quest("open", ("kind", QuestKind.MAIN), ("requiredItem", key));
            StartQuest(open);
            CompleteQuest(open);
            Assert.Equal((QState.Completed, 1), (Get(open), CompletedMainQuests));
        }

        [Fact]
        public void FailResetHintsAndUnseen()
        {
            var key = Item("key");
            var q = Quest("q", ("requiredItem", key));
            // A hint on a quest that is not started is neither counted nor flagged unseen. After
            // the start, two increases give 2 seen hints and an unseen flag.
            IncreaseSeenHints(q);
            Assert.False(HasUnseen());
            StartQuest(q);
            IncreaseSeenHints(q);
            IncreaseSeenHints(q);
            Assert.Equal(2, GetSeenHints(q));
            Assert.True(HasUnseen());
            ClearUnseen();
            Assert.False(HasUnseen());

            // Reset clears hints and activity. The quest stays NotStarted even when its required
            // item is acquired afterwards.
            ResetQuest(q);
            Assert.Equal((0, false), (GetSeenHints(q), IsActive(q)));
            GameStateItem.Acquire(key);
            Assert.Equal(QState.NotStarted, Get(q));

            var f = Quest("f");
            StartQuest(f);
            FailQuest(f);
            Assert.Equal((QState.Failed, false), (Get(f), IsActive(f)));
        }

        /// <summary>
        /// A listener that removes itself from inside its own callback by calling OnDestroy, so it
        /// only ever counts one change.
        /// </summary>
        private class HearsOnce : AbstractGameStateQuestChangeListener
        {
            public int Heard;

            public override void OnQuestChange(GameStateQuest quest, Status status)
            {
                Heard++;
                OnDestroy();
            }

            public override void OnAllQuestsChanged() { }
        }

        [Fact]
        public void ListenerLeavingWhileNotifiedLetsTheNextOneHear()
        {
            // Each listener hears only the start and then leaves. The second still hears the start
            // even though the first removed itself while being notified.
            var first = Build<HearsOnce>();
            var second = Build<HearsOnce>();
            var q = Quest("q");
            StartQuest(q);
            CompleteQuest(q);
            Assert.Equal((1, 1), (first.Heard, second.Heard));
        }

        [Fact]
        public void SetQuestCompletedCompletesOnStart()
        {
            var q = Quest("q");
            // With _onStart true, the component completes the quest during the start step that the
            // tick runs.
            Build<GameStateSetQuestCompleted>(("_quest", q), ("_onStart", true));
            Host.Tick();
            Assert.Equal(QState.Completed, Get(q));
        }

        [Fact]
        public void PopupsAnnounceStartedAndCompletedQuestsAndSlideAway()
        {
            // The popup text sits on a Slide child, and its RectTransform is the container that
            // moves.
            var prefab = Host.Prefab("Popup");
            var slide = new GameObject("Slide");
            slide.transform.SetParent(prefab.transform);
            var popup = prefab.AddComponent<UIPopup>();
            Host.Set(popup, "_image", prefab.AddComponent<Image>());
            Host.Set(popup, "_text", slide.AddComponent<TextMeshProUGUI>());
            Host.Set(popup, "_container", slide.GetComponent<RectTransform>());
            var container = Build<UIPopupContainer>(("_popupPrefab", popup));
            var mark = new GameObject("Mark");
            Build<UIPopupGamestate>(("_container", container), ("_webbyButton", Build<WebbyMenuButton>(("_exclamationMark", mark))),
                ("_questCompletedSoundEffect", AudioClip.Create("done", 44100, 1, 44100, false)));
            var q = Quest("q", ("questName", "General/Yes"));

            // A SKIP_NOTIFICATION quest adds no popup.
            StartQuest(Quest("skip", ("kind", QuestKind.SKIP_NOTIFICATION)));
            Assert.Equal(0, container.transform.childCount);
            StartQuest(q);
            // A normal start lights the menu button's exclamation mark, and no SoundPlayer exists
            // after a start.
            Assert.True(mark.activeSelf);
            Host.Tick();
            Assert.Null(GameObject.Find("SoundPlayer"));
            CompleteQuest(q);
            var texts = container.GetComponentsInChildren<TextMeshProUGUI>();
            // questName is a localization term. Both popups show its translation, Yes, after their
            // prefixes.
            Assert.Equal(new[] { "New quest: Yes", "Quest completed: Yes" }, System.Array.ConvertAll(texts, t => t.text));
            var slider = texts[1].rectTransform;
            // The completion popup starts 600 to the right. After a tick a SoundPlayer plays the
            // clip, and within 0.3 seconds the popup has slid to under 1.
            Assert.Equal(600, slider.anchoredPosition.x);
            Host.Tick();
            Assert.True(GameObject.Find("SoundPlayer").GetComponent<AudioSource>().isPlaying);
            Host.Run(0.3f);
            Assert.True(slider.anchoredPosition.x < 1);

            // ClearUnseen turns the mark off, and five more seconds later every popup has been
            // removed.
            ClearUnseen();
            Assert.False(mark.activeSelf);
            Host.Run(5);
            Assert.Equal(0, container.transform.childCount);
        }
    }
}
