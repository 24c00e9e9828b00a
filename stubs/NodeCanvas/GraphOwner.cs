// Stand-in for NodeCanvas (NodeCanvas.Framework), written for this project from the game's calls.
// The owner runs its graph with itself as the agent. Nothing starts on its own: StartBehaviour starts it.
// When the owner is destroyed, a graph it is running stops (StopBehaviour()).
using System;
using UnityEngine;

namespace NodeCanvas.Framework
{
    /// <summary>A component that runs a graph.</summary>
    public abstract class GraphOwner : MonoBehaviour
    {
        internal abstract Graph GetGraph();

        /// <summary>True while the graph runs.</summary>
        public bool isRunning
        {
            get
            {
                Graph current = GetGraph();
                return current != null && current.isRunning;
            }
        }

        /// <summary>Starts the graph; callback gets the result when it stops.</summary>
        public void StartBehaviour(Graph.UpdateMode updateMode, Action<bool> callback = null)
        {
            Graph current = GetGraph();
            if (current == null)
            {
                Debug.LogWarning("No graph assigned to " + name);
                return;
            }
            current.StartGraph(this, updateMode, callback);
        }

        public void StopBehaviour(bool success = true)
        {
            Graph current = GetGraph();
            if (current != null)
                current.Stop(success);
        }

        protected virtual void OnDestroy()
        {
            Graph current = GetGraph();
            if (current != null && current.isRunning && current.agent == this)
                StopBehaviour();
        }
    }
}
