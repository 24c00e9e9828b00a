// Stand-in for In-game Debug Console (IngameDebugConsole), written for this project from the game's calls.
// Only the singleton part: the first manager becomes Instance and (with singleton on) survives scene loads;
// a later one destroys itself. The console window itself is not here.
using UnityEngine;

namespace IngameDebugConsole
{
    /// <summary>The in-game log console.</summary>
    public class DebugLogManager : MonoBehaviour
    {
        [SerializeField]
        private bool singleton = true;

        static DebugLogManager()
        {
            Engine.OnReset += () => Instance = null;
        }

        /// <summary>The console in use, set in Awake.</summary>
        public static DebugLogManager Instance { get; private set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                if (singleton)
                    DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }
    }
}
