/*
 * Each frame, pulses the object's x and y scale evenly around its starting y scale, keeping z at
 * 1.
 */
using UnityEngine;

namespace Talrafen.UI
{
    public class UIWiggle : MonoBehaviour
    {
        [SerializeField] float speed = 1f;
        [SerializeField] float maxVariance;

        float _initialScale;

        void Awake()
        {
            _initialScale = transform.localScale.y;
        }

        void Update()
        {
            // PingPong runs from 0 to twice maxVariance, so subtracting maxVariance centres it: a
            // start of 1 and a maxVariance of 0.1 swing between 0.9 and 1.1.
            float scale = _initialScale + (Mathf.PingPong(Time.time * speed, maxVariance * 2) - maxVariance);
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
