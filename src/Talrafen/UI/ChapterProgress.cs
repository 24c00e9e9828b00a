/*
 * Shows progress as a count and a fill bar. For example, Set(3, 8) shows "3/8" and fills 0.375,
 * and the float cast keeps the division from truncating to zero.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.UI
{
    public class ChapterProgress : MonoBehaviour
    {
        [SerializeField]
        private Image progressForeground = null;

        [SerializeField]
        private TextMeshProUGUI progressText = null;

        private void Awake()
        {
        }

        public void Set(int current, int max)
        {
            progressText.text = $"{current}/{max}";
            progressForeground.fillAmount = ((float)current / max);
        }
    }
}
