/*
 * Fills a UI Image to a progress ratio clamped to 0–1, given either directly or as current over
 * max.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinearProgressBar : MonoBehaviour
{
    [SerializeField] private Image _fillUpImage; 

    void Awake()
    {
    }

    public void UpdateProgress(float progress)
    {
        if (progress > 1)
        {
            progress = 1f;
        }
        else if (progress < 0)
        {
            progress = 0f;
        }
        _fillUpImage.fillAmount = progress;
    }

    public void UpdateProgress(uint current, uint max)
    {
        // A zero max becomes 1, so 0 of 0 shows empty and 5 of 0 clamps to full.
        if (max == 0)
        {
            max = 1;
        }
        UpdateProgress(current / (float)max);
    }
}
