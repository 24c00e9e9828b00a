// Stand-in for NodeCanvas (NodeCanvas.Framework), written for this project from the game's calls.
using UnityEngine;

namespace NodeCanvas.Framework
{
    /// <summary>An action run by a graph until it calls EndAction.</summary>
    public abstract class ActionTask
    {
        private bool _initialized;

        /// <summary>The graph running this task.</summary>
        public Graph ownerSystem { get; private set; }

        public Component agent;

        public bool isRunning;

        internal bool lastSuccess;

        /// <summary>Short description of what the task does.</summary>
        protected virtual string info
        {
            get { return GetType().Name; }
        }

        /// <summary>Called once before the first execution; a returned text is an error and fails the task.</summary>
        protected virtual string OnInit()
        {
            return null;
        }

        protected virtual void OnExecute()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        /// <summary>Called when the task ends, by EndAction or when its graph stops it.</summary>
        protected virtual void OnStop()
        {
        }

        protected void EndAction(bool success)
        {
            if (!isRunning)
                return;
            isRunning = false;
            lastSuccess = success;
            OnStop();
            ownerSystem?.OnTaskEnded(this, success);
        }

        internal void Execute(Graph owner, Component agent)
        {
            ownerSystem = owner;
            this.agent = agent;
            lastSuccess = false;
            if (!_initialized)
            {
                _initialized = true;
                string error = OnInit();
                if (error != null)
                {
                    Debug.LogError("Task " + info + ": " + error);
                    _initialized = false;
                    return;
                }
            }
            isRunning = true;
            OnExecute();
        }

        internal void UpdateTask()
        {
            OnUpdate();
        }

        internal void Interrupt()
        {
            isRunning = false;
            OnStop();
        }
    }
}
