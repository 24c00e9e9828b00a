/*
 * Defines a quest asset and the static progress of all quests: a status dictionary saved under
 * "Quests", the set of active quests, and counters of completed main and side quests. StartQuest
 * marks a quest started and starts its subquests, unless its required item is already satisfied,
 * in which case it completes at once. Item changes reach CheckQuestItemState through
 * GameStateItemChangeListeners.Notify and complete active quests whose item condition holds.
 * CompleteQuest counts the quest, starts its next quests and then completes the active parent once
 * all its subquests are done, which can cascade upwards; state changes are reported to the quest
 * listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using Newtonsoft.Json.Linq;
using UnityEngine.Serialization;

namespace Talrafen.GameState
{
    [CreateAssetMenu(menuName = "WWW/GameState/Quest")]
    public class GameStateQuest : GameStateObject
    {
        public enum QuestKind
        {
            NONE,
            MAIN,
            SIDE,
            SKIP_NOTIFICATION,
        }

        public enum State : sbyte
        {
            NotStarted = 0,
            Started = 0b01,
            Completed = 0b10,
            Failed = 0b100,
        }


        [Tooltip("Quest name - has to be localization key!")]
        [SerializeField]
        private string questName;
        public string QuestName => new LocalizedString(questName);

        [Tooltip("Quest description - has to be localization key!")]
        [SerializeField]
        private string questDescription;
        public string QuestDescription => new LocalizedString(questDescription);

        [Tooltip("On completion towards what kind of quest counter does it add?")]
        [SerializeField]
        private QuestKind kind;
        public QuestKind Kind => kind;

        [SerializeField]
        private GameStateQuest[] subQuests;
        public GameStateQuest[] SubQuests => subQuests;

        [Tooltip("Set to Completed when all subquests are completed.")]
        [SerializeField] 
        [FormerlySerializedAs("_forceAllSubquestsComplete")]
        private bool _isCompletedBySubquests = true;

        [Tooltip("Starts these quests (if not already started) if this quest is completed")]
        [SerializeField]
        private GameStateQuest[] nextQuests;
        public GameStateQuest[] NextQuest => nextQuests;

        [Tooltip("If set, Item has either to be acquired or consumed for the quest to be marked as completed")]
        [SerializeField]
        private GameStateItem requiredItem;
        public GameStateItem RequiredItem => requiredItem;


        [Tooltip("Quest hints - have to be localization keys!")]
        [SerializeField]
        private string[] hints;
        /// <summary>
        /// Builds a new array of localized strings on every read.
        /// </summary>
        public string[] Hints => Array.ConvertAll(hints, x => new LocalizedString(x).ToString());

        [Tooltip(
            "Disable the auto starting of all subquests inside a quest. Sub quests have to be manually started. As no started sub-quests remain, it will complete, so be careful about ordering!")]
        [SerializeField]
        private bool _disableAutoStartSubquests;
        public bool DisableAutoStartSubquests => _disableAutoStartSubquests;
        public bool IsCompletedBySubquests => _isCompletedBySubquests;


        public class Status
        {
            /// <summary>
            /// Set when GetOrCreateState creates the entry; cleared only by ClearUnseen.
            /// </summary>
            public bool Unseen;
            public State State;
            public int SeenHints;
        }

        internal class SaveData : GameStateProviderDictionary<GameStateQuest, Status>
        {
            /// <summary>
            /// Not saved itself; RestoreEntry rebuilds it from entries whose state is Started.
            /// </summary>
            internal static readonly HashSet<GameStateQuest> _activeQuests = new HashSet<GameStateQuest>();

            internal static int _completedMainQuests;
            internal static int _completedSideQuests;

            internal SaveData() : base("Quests") { }

            /// <summary>
            /// Also resets the counters, which the base Clear does not know about.
            /// </summary>
            protected internal override void Clear()
            {
                base.Clear();
                _activeQuests.Clear();

                _completedMainQuests = 0;
                _completedSideQuests = 0;
            }

            protected internal override void Save(JObject jObject)
            {
                base.Save(jObject);
                SaveValue(jObject, "main", _completedMainQuests);
                SaveValue(jObject, "side", _completedSideQuests);
            }

            internal override void Restore(JObject input, GameStateLookup<GameStateQuest> lookup)
            {
                base.Restore(input, lookup);
                _completedMainQuests = RestoreValue<int>(input, "main");
                _completedSideQuests = RestoreValue<int>(input, "side");
            }

            protected override void RestoreEntry(GameStateQuest key, Status value)
            {
                base.RestoreEntry(key, value);
                // Only Started quests become active again; completed, failed and not started ones
                // stay out of the set.
                if (value.State == State.Started)
                {
                    _activeQuests.Add(key);
                }
            }

            /// <summary>
            /// Reads the completed main quest count straight from the "Quests_main" key, returning
            /// 0 when it is absent.
            /// </summary>
            internal static int RestoreMetaInfo(JObject input)
            {
                var token = input["Quests_main"];

                if (token == null)
                {
                    return 0;
                }

                return token.Value<int>();
            }
        }

        private static Status GetOrCreateState(GameStateQuest variable)
        {
            if (!SaveData._dictionary.TryGetValue(variable, out var state))
            {
                state = new Status { Unseen = true };
                SaveData._dictionary[variable] = state;
            }
            return state;
        }

        private static void SetQuestState(GameStateQuest variable, State questState)
        {
            var status = GetOrCreateState(variable);
            status.State = questState;
            GameStateQuestChangeListeners.NotifyQuestListeners(variable, status);
        }


        /// <summary>
        /// Parses the whole save only to read the completed main quest count, leaving the current
        /// state untouched; invalid JSON makes JObject.Parse throw.
        /// </summary>
        public static int GetMetaInfoFromSave(string save)
        {
            return SaveData.RestoreMetaInfo(JObject.Parse(save));
        }

        public static void StartQuest(GameStateQuest variable)
        {
            // Started, completed and failed quests are left alone, so repeated calls have no
            // effect.
            if (Get(variable) != State.NotStarted)
            {
                return;
            }

            // If the item condition already holds, the quest completes without ever becoming
            // Started or active.
            if (variable.RequiredItem != null && variable.CheckItemState(variable.RequiredItem, GameStateItem.Get(variable.RequiredItem)))
            {
                CompleteQuest(variable);
                return;
            }

            // Added to the active set before subquests start, because CompleteQuest finds a parent
            // only among active quests, so a subquest that completes at once still reaches this
            // parent.
            SaveData._activeQuests.Add(variable);
            SetQuestState(variable, State.Started);


            if (variable.SubQuests != null && !variable.DisableAutoStartSubquests)
            {
                for (int i = 0, l = variable.SubQuests.Length; i < l; i++)
                {
                    StartQuest(variable.SubQuests[i]);
                }
            }
        }

        internal static void CheckQuestItemState(GameStateItem item, sbyte count)
        {
            // 0 comes from unknown or reset items and can satisfy no quest.
            if (count == 0) return;

            GameStateQuest questWithCompleteCondition = null;
            // CompleteQuest changes _activeQuests, which must not change while the foreach runs,
            // so each pass completes at most one quest and then scans again from the start; the
            // loop ends when a pass finds no match.
            do
            {
                foreach (var quest in SaveData._activeQuests)
                {
                    if (quest.RequiredItem != item || !quest.CheckItemState(item, count))
                        continue;

                    questWithCompleteCondition = quest;
                    break;
                }

                if (questWithCompleteCondition == null)
                    break;

                CompleteQuest(questWithCompleteCondition);
                questWithCompleteCondition = null;
            } while (true);
        }

        // checks the condition of a quest: item in inventory === quest required item
        public bool CheckItemState(GameStateItem item, sbyte count)
        {
            if (count == 0)
            {
                return false;
            }

            // Example: a stackable item with MaxStackCount 5 passes at 5 or more and at -1, but
            // not at 3; a non-stackable item passes at any nonzero count.
            if (count == -1 || count >= item.MaxStackCount || !item.IsStackable)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Quests with no entry report NotStarted.
        /// </summary>
        public static State Get(GameStateQuest variable)
        {
            if (SaveData._dictionary.TryGetValue(variable, out var status))
            {
                return status.State;
            }
            return State.NotStarted;
        }

        public static int GetSeenHints(GameStateQuest variable)
        {
            if (!SaveData._dictionary.TryGetValue(variable, out var status))
                return 0;
            return status.SeenHints;
        }

        public static void IncreaseSeenHints(GameStateQuest variable)
        {
            if (!SaveData._dictionary.TryGetValue(variable, out var status))
                return;
            status.SeenHints++;
        }

        public static IReadOnlyDictionary<GameStateQuest, Status> GetAll()
        {
            return SaveData._dictionary;
        }

        public static bool HasUnseen()
        {
            foreach (var pair in SaveData._dictionary)
            {
                if (pair.Value.Unseen)
                {
                    return true;
                }
            }
            return false;
        }

        public static void ClearUnseen()
        {
            foreach (var pair in SaveData._dictionary)
            {
                if (pair.Value.Unseen)
                {
                    pair.Value.Unseen = false;
                    GameStateQuestChangeListeners.NotifyQuestListeners(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// The completed counters are not reduced, and listeners get the removed Status set to
        /// NotStarted.
        /// </summary>
        public static void ResetQuest(GameStateQuest variable)
        {
            SaveData._activeQuests.Remove(variable);

            if (SaveData._dictionary.TryGetValue(variable, out var status) && SaveData._dictionary.Remove(variable))
            {
                status.State = State.NotStarted;
                GameStateQuestChangeListeners.NotifyQuestListeners(variable, status);
            }
        }

        public static void CompleteQuest(GameStateQuest variable)
        {
            // Creating the entry here lets a quest complete without being started; an already
            // completed quest returns, which keeps the counters from counting twice and ends the
            // upward cascade.
            if (GetOrCreateState(variable).State == State.Completed)
                return;

            SetQuestState(variable, State.Completed);
            SaveData._activeQuests.Remove(variable);

            // NONE and SKIP_NOTIFICATION quests add to neither counter.
            if (variable.Kind == QuestKind.MAIN)
            {
                SaveData._completedMainQuests++;
            }
            else if (variable.Kind == QuestKind.SIDE)
            {
                SaveData._completedSideQuests++;
            }

            if (variable.NextQuest != null)
            {
                for (int i = 0, l = variable.NextQuest.Length; i < l; i++)
                {
                    var next = variable.NextQuest[i];
                    if (next == null || Get(next) != State.NotStarted)
                        continue;

                    StartQuest(next);
                }
            }

            // Next quests are started first, so a sibling subquest started there keeps the parent
            // open.
            var mainQuest = GetMainQuest(variable);
            if (mainQuest != null && mainQuest.RequiredItem == null && mainQuest._isCompletedBySubquests)
            {
                var allDone = true;
                for (int i = 0, l = mainQuest.SubQuests.Length; i < l; i++)
                {
                    var state = Get(mainQuest.SubQuests[i]);
                    // With auto start disabled, a subquest nobody started counts as done. Example:
                    // subquests A completed and B Failed make allDone true and complete the
                    // parent.
                    var disabled = mainQuest.DisableAutoStartSubquests && state == State.NotStarted;
                    if (state == State.Completed || state == State.Failed || disabled)
                        continue;

                    allDone = false;
                    break;
                }

                if (allDone)
                {
                    CompleteQuest(mainQuest);
                }
            }
        }

        public static bool IsActive(GameStateQuest variable)
        {
            return SaveData._activeQuests.Contains(variable);
        }

        /// <summary>
        /// Works on quests never started too; unlike CompleteQuest it starts no next quests,
        /// changes no counter and runs no parent check.
        /// </summary>
        public static void FailQuest(GameStateQuest variable)
        {
            SaveData._activeQuests.Remove(variable);
            SetQuestState(variable, State.Failed);
        }


        public static int CompletedMainQuests => SaveData._completedMainQuests;
        public static int CompletedSideQuests => SaveData._completedSideQuests;

        /// <summary>
        /// Returns the first active quest, in HashSet order, that lists the subquest; a parent that
        /// is not active is never found.
        /// </summary>
        private static GameStateQuest GetMainQuest(GameStateQuest subQuest)
        {
            foreach (var active in SaveData._activeQuests)
            {
                if (active.SubQuests != null)
                {
                    for (int i = 0, l = active.SubQuests.Length; i < l; i++)
                    {
                        if (active.SubQuests[i] == subQuest)
                        {
                            return active;
                        }
                    }
                }
            }

            return null;
        }
    }
}
