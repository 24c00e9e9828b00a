/*
 * Plays a short animation that removes itself once the object is enabled. The circle button
 * slides, the play button punches and the whole canvas fades out over 2 seconds. Meanwhile a
 * coroutine steps the start timestamp, hides the play button and then destroys the object.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Episodes
{
    public class MouseVideoCanvas : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI timestampStart;

        [SerializeField]
        private RectTransform circleButton;

        [SerializeField]
        private RectTransform playButton;

        [SerializeField]
        private CanvasGroup canvasGroup;

        private void OnEnable()
        {
            circleButton.DOAnchorPosX(150f, 1.5f);
            playButton.DOPunchScale(Vector3.one * 0.2f, 0.3f, 10);

            canvasGroup.DOFade(0f, 2f);
            StartCoroutine(DestroyCoroutine());
        }

        private IEnumerator DestroyCoroutine()
        {
            timestampStart.text = "0:01";
            // The waits add up to 2 seconds (0.5 + 0.5 + 1), so the object is destroyed just as
            // the 2-second fade ends.
            yield return new WaitForSeconds(0.5f);
            playButton.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            timestampStart.text = "0:02";
            yield return new WaitForSeconds(1f);
            Destroy(gameObject);
        }
    }
}
