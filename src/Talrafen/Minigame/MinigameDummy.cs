using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Talrafen.Minigame
{
    public class MinigameDummy : MinigameCanvas
    {
        public const string ID = "dummy";

        /// <summary>
        /// Must be overriden and return an unique String
        /// </summary>
        public override string MinigameID => ID;

        public void Win()
        {
            CloseWithScore(100);
        }

        public void Lose()
        {
            CloseWithScore(0);
        }
    }
}
