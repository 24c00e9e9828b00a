/*
 * Deactivates its game object, which must carry a Hotspot, when first started.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Navigation
{
    [RequireComponent(typeof(Hotspot))]
    public class DisableHotspot: MonoBehaviour
    {
        void Start()
        {
            this.gameObject.SetActive(false);
        }
    }
}
