/*
 * Static registry of quest listeners; GameStateQuest calls NotifyQuestListeners with the quest and
 * its stored Status on each state or unseen change.
 */
using System.Collections.Generic;

namespace Talrafen.GameState
{
    public interface GameStateQuestChangeListener
    {
        void OnQuestChange(GameStateQuest quest, GameStateQuest.Status status);

        void OnAllQuestsChanged();

    }

    internal static class GameStateQuestChangeListeners
    {
        private static readonly List<GameStateQuestChangeListener> _questListeners = new List<GameStateQuestChangeListener>();

        internal static void NotifyQuestListeners(GameStateQuest variable, GameStateQuest.Status status)
        {
            // Iterates a copy, so listeners may subscribe or unsubscribe while being notified.
            var listeners = _questListeners.ToArray();
            for (var i = 0; i < listeners.Length; ++i)
            {
                listeners[i].OnQuestChange(variable, status);
            }
        }

        internal static void AddListener(GameStateQuestChangeListener listener)
        {
            _questListeners.Add(listener);
        }

        internal static void RemoveListener(GameStateQuestChangeListener listener)
        {
            _questListeners.Remove(listener);
        }
    }
}
