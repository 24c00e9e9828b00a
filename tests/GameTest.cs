using System.Collections.Generic;
using System.Reflection;
using I2.Loc;
using Talrafen.GameState;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talrafen.Tests
{
    /// <summary>
    /// Base of the tests: a fresh engine with the game's start run, as the player would begin.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Host.Reset();
            Host.PrintLogs = false;
            Host.Start();
            GameState.GameState.Clear();
        }

        protected static T Asset<T>(string id) where T : GameStateObject => Host.Asset<T>(id, ("id", id));

        /// <summary>A term that an asset or prefab names, translated as the given text.</summary>
        protected static string Term(string text) => Term(text, text);

        protected static string Term(string term, string text)
        {
            LocalizationManager.GetTranslation(term);
            var table = (Dictionary<string, string>)typeof(LocalizationManager).GetField("_translations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            table["Test/" + term] = text;
            return "Test/" + term;
        }

        protected static bool Logged(LogType type, string part)
        {
            foreach (var (logType, message) in Host.Logs)
                if (logType == type && message.Contains(part))
                    return true;
            return false;
        }
    }
}
