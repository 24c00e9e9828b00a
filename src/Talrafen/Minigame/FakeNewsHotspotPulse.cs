/*
 * Pulses a UI element's scale up and down around the scale it had at Awake, and restores that
 * scale when the element is disabled.
 */
using UnityEngine;

namespace Talrafen.Minigame
{
    [RequireComponent(typeof(RectTransform))]
    public class FakeNewsHotspotPulse : MonoBehaviour
    {
        [SerializeField] private float maxVariance;
        [SerializeField] private float speed = 1;
        
        RectTransform _transform;
        Vector3 _initialScale;
        
        void Awake()
        {
            _transform = GetComponent<RectTransform>();
            _initialScale = transform.localScale;
        }

        void Update()
        {
            // PingPong sweeps 0 to 2·maxVariance, so the scale swings from initial y minus
            // maxVariance to initial y plus maxVariance; for example, y 1 and maxVariance 0.1 give
            // 0.9 to 1.1.
            var scale = (_initialScale.y + (Mathf.PingPong(Time.time * speed, maxVariance * 2) - maxVariance));
            transform.localScale = new Vector3(scale, scale, 1);
        }

        void OnDisable()
        {
            // Puts back the Awake scale so a disabled element does not stay stuck mid-pulse.
            transform.localScale = _initialScale;
        }
    }
}
