/*
 * Completes the configured quest from the scene, in Start when _onStart is set, or whenever Do is
 * called.
 */
using UnityEngine;

namespace Talrafen.GameState
{
    public class GameStateSetQuestCompleted : MonoBehaviour
    {
        [SerializeField]
        private GameStateQuest _quest;

        [SerializeField]
        private bool _onStart;

        private void Awake()
        {
        }

        private void Start()
        {
            if (_onStart)
            {
                Do();
            }
        }

        public void Do()
        {
            GameStateQuest.CompleteQuest(_quest);
        }
    }
}
