/*
 * Common base for clickable magnifiers; a click reports the instance through the static OnClicked
 * action that all listeners share, and subclasses supply the hint lookup, the title and the
 * real-or-fake flag.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.Minigame
{
    public abstract class MinigameVideoMagnifierBase : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        protected string hintID = "";

        public static System.Action<MinigameVideoMagnifierBase> OnClicked = (MinigameVideoMagnifierBase a) => { };

        public abstract void Initialize(MinigameVideoData data);

        public abstract bool IsRealHint();

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClicked(this);
        }

        public abstract string GetTitle();
    }
}
