/*
 * Holds a scene's fallback hotspot, which GetAndDestroy returns while removing this component at
 * the end of the frame.
 */
using UnityEngine;

namespace Talrafen.Navigation
{
    public class DefaultHotspot : MonoBehaviour
    {
        [Tooltip("Default hotspot if a scene transition is started to this scene w/o providing a dedicated ID")]
        [SerializeField] private Hotspot hotspot;

        public Hotspot GetAndDestroy()
        {
            Destroy(this);
            return hotspot;
        }
    }
}
