using System;
using NodeCanvas.Framework;

namespace Talrafen.Dialogue
{
    /// <summary>
    /// State that runs a dialogue tree and hands its result to the callback.
    /// </summary>
    public class DialogueState : State.State
    {
        private readonly TreeController _dialogue;
        private readonly Action<bool> _onFinish;
        private bool _active;

        public DialogueState(TreeController dialogue, Action<bool> onFinish)
        {
            _dialogue = dialogue;
            _onFinish = onFinish;
        }

        public void OnEnter(State.State previousState)
        {
            _active = true;
            _dialogue.StartBehaviour(Graph.UpdateMode.NormalUpdate, OnTreeFinished);
        }

        private void OnTreeFinished(bool success)
        {
            // A tree stopped because the state was left reports to no one.
            if (!_active)
            {
                return;
            }
            _onFinish?.Invoke(success);
        }

        public void OnExit()
        {
            _active = false;
            if (_dialogue && _dialogue.isRunning)
            {
                _dialogue.StopBehaviour(false);
            }
        }
    }
}
