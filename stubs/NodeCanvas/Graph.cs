// Stand-in for NodeCanvas (NodeCanvas.Framework), written for this project from the game's calls.
// A graph here is a plain list of action tasks run one after another: a task's OnExecute runs; EndAction(true)
// starts the next task (in the same frame), EndAction(false) stops the graph with failure; after the last
// task the graph stops with success. A task that has not ended gets OnUpdate() once per frame (after the
// frame's Update calls; not in Manual mode). Stop() interrupts the running task (OnStop), calls
// OnGraphStoped() and then the start callback once with the result.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    /// <summary>A behaviour graph asset.</summary>
    public abstract class Graph : ScriptableObject
    {
        public enum UpdateMode
        {
            NormalUpdate,
            Manual
        }

        private static readonly List<Graph> _running = new List<Graph>();

        static Graph()
        {
            Engine.OnReset += DropAllRunning;
        }

        /// <summary>Stand-in only: the graph's action tasks, run one after another.</summary>
        public List<ActionTask> actions = new List<ActionTask>();

        private Action<bool> _callback;
        private int _current = -1;
        private bool _executing;
        private bool _updating;

        public bool isRunning { get; private set; }

        public Component agent { get; private set; }

        /// <summary>Starts the graph for the agent; callback gets the result when the graph stops.</summary>
        public void StartGraph(Component agent, UpdateMode updateMode, Action<bool> callback)
        {
            if (isRunning)
            {
                Debug.LogWarning("Graph is already running: " + name);
                return;
            }
            this.agent = agent;
            _callback = callback;
            _current = -1;
            isRunning = true;
            _running.Add(this);
            if (updateMode != UpdateMode.Manual && !_updating)
            {
                Engine.AfterUpdate += UpdateGraph;
                _updating = true;
            }
            OnGraphStarted();
            RunNext();
        }

        /// <summary>Stops the graph; the start callback gets success.</summary>
        public void Stop(bool success = true)
        {
            if (!isRunning)
                return;
            isRunning = false;
            Unsubscribe();
            ActionTask task = CurrentTask;
            if (task != null && task.isRunning)
                task.Interrupt();
            OnGraphStoped();
            Action<bool> callback = _callback;
            _callback = null;
            callback?.Invoke(success);
        }

        protected virtual void OnGraphStarted()
        {
        }

        protected virtual void OnGraphStoped()
        {
        }

        private ActionTask CurrentTask
        {
            get { return _current >= 0 && _current < actions.Count ? actions[_current] : null; }
        }

        private void RunNext()
        {
            while (isRunning)
            {
                _current++;
                if (_current >= actions.Count)
                {
                    Stop(true);
                    return;
                }
                ActionTask task = actions[_current];
                if (task == null)
                    continue;
                _executing = true;
                task.Execute(this, agent);
                _executing = false;
                if (!isRunning || task.isRunning)
                    return;
                if (!task.lastSuccess)
                {
                    Stop(false);
                    return;
                }
            }
        }

        /// <summary>Called by a task of this graph when it ends.</summary>
        internal void OnTaskEnded(ActionTask task, bool success)
        {
            if (!isRunning || _executing || task != CurrentTask)
                return;
            if (success)
                RunNext();
            else
                Stop(false);
        }

        private void UpdateGraph()
        {
            if (!isRunning)
                return;
            ActionTask task = CurrentTask;
            if (task != null && task.isRunning)
                task.UpdateTask();
        }

        private void Unsubscribe()
        {
            _running.Remove(this);
            if (_updating)
            {
                Engine.AfterUpdate -= UpdateGraph;
                _updating = false;
            }
        }

        private static void DropAllRunning()
        {
            foreach (Graph graph in _running.ToArray())
            {
                graph.isRunning = false;
                graph._callback = null;
                graph.Unsubscribe();
            }
            _running.Clear();
        }
    }
}
