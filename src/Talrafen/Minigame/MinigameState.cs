/*
 * Shows a minigame canvas as a fullscreen state and, when the canvas closes, copies its score
 * before the base close handling runs, so Score stays readable afterwards.
 */
using UnityEngine;
using Talrafen.Navigation;

namespace Talrafen.Minigame
{
    public class MinigameState : FullscreenUIState
    {

        private int _score;
        public int Score => _score;

        public MinigameState(MinigameCanvas overlayPrefab) : base(overlayPrefab, true) { }

        protected override void OnModalCanvasClose()
        {
            _score = ((MinigameCanvas)overlay).GetScore();

            base.OnModalCanvasClose();
        }
    }
}
