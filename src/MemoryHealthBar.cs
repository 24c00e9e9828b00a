/*
 * Shows health as the child heart Images found once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemoryHealthBar : MonoBehaviour
{
    [SerializeField] private Sprite _fullHeartSprite;
    [SerializeField] private Sprite _emptyHeartSprite;
    
    private Image[] _images;
    
    private void Awake()
    {
        _images = GetComponentsInChildren<Image>();
    }

    public void HealthChanged(int newHealth)
    {
        for (int i = 0; i < _images.Length; i++)
        {
            var heart = _images[i];
            // The first newHealth hearts are full and the rest are empty, so health 2 with 5
            // images fills indices 0 and 1, and zero or negative health empties all of them.
            if (i < newHealth)
            {
                heart.sprite = _fullHeartSprite;
            }
            else
            {
                heart.sprite = _emptyHeartSprite;
            }
        }
    }
}
