/*
 * Magnifier for a decoy hint: it looks up its entry in wrongHints by hintID, gives that entry's
 * title and always reports itself as not real.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.Minigame
{
    public class MinigameVideoMagnifierFake : MinigameVideoMagnifierBase
    {
        MinigameVideoData.WrongHint hint;
        public override void Initialize(MinigameVideoData data)
        {
            try
            {
                // When no entry matches, the error is logged and hint stays null.
                hint = data.wrongHints.First(hint => hint.id == hintID);
            }
            catch(InvalidOperationException _)
            {
                Debug.LogError("Can't find a hint with name "+hintID+" in VideoData! If it's a wrong hint please leave the hintName blank");
            }
        }

        public override string GetTitle()
        {
            return hint.Title;
        }

        public override bool IsRealHint()
        {
            return false;
        }
    }
}
