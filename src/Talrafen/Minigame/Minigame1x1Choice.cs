/*
 * An answer button that shows a number, reports presses through a static event, and can flash a
 * right or wrong color that fades back to its own color before raising a second static event.
 */
namespace Talrafen.Minigame
{
    using System;
    using System.Collections;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class Minigame1x1Choice : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until SetChoice assigns a number.
        /// </summary>
        public int Number { get; private set; } = -1;

        [SerializeField]
        private Color rightAnswer = Color.green;

        [SerializeField]
        private Color wrongAnswer = Color.red;

        [SerializeField]
        private Button button;

        [SerializeField]
        private TMP_Text btnText;

        /// <summary>
        /// Static so one listener hears every button; the empty default lets the event be invoked
        /// with no subscribers.
        /// </summary>
        public static Action<Minigame1x1Choice> OnNumberChosen = _ => { };

        public static Action OnHighlightingFinished = () => { };

        private void Start()
        {
        }

        public void SetChoice(int number)
        {
            this.Number = number;
            this.btnText.SetText(this.Number.ToString());
        }

        public void SetInteractable(bool isInteractable)
        {
            this.button.interactable = isInteractable;
        }

        public void OnBtnPressed()
        {
            OnNumberChosen(this);
        }

        public void HighlightButton(bool isRightAnswer)
        {
            this.StartCoroutine(this.DoHighlighting(isRightAnswer));
        }

        private IEnumerator DoHighlighting(bool isRightAnswer)
        {
            var answerColor = isRightAnswer ? this.rightAnswer : this.wrongAnswer;
            // Captured before tinting so the fade ends on the button's own color.
            var originalColor = this.button.image.color;
            var duration = .75f;

            var alpha = 0f;
            do
            {
                this.button.image.color = Color.Lerp(answerColor, originalColor, alpha);
                yield return new WaitForFixedUpdate();
                // With a 0.02 s fixed step, alpha rises by 0.02/0.75 each tick and reaches 1 after
                // about 38 ticks; the clamp stops it at exactly 1 so the loop exits.
                alpha = Mathf.Clamp01(alpha + (Time.fixedDeltaTime / duration));
            }
            while (alpha < 1f);

            this.button.image.color = originalColor;
            // Raised once per HighlightButton call, after the color is restored.
            OnHighlightingFinished();
        }
    }
}
