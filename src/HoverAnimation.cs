/*
 * Moves this object up and down around its local position from Awake, following a sine of game
 * time.
 */
using UnityEngine;

public class HoverAnimation : MonoBehaviour
{
    private Vector3 _startPos;
    [SerializeField] private float _amplitude;
    [SerializeField] private float _frequency;

    private void Awake()
    {
        _startPos = transform.localPosition;
    }

    private void Update()
    {
        // The offset stays within plus or minus _amplitude, and one full cycle takes 2π/_frequency
        // seconds.
        transform.localPosition = _startPos + Vector3.up * _amplitude * Mathf.Sin(Time.time * _frequency);
    }
}
