using UnityEngine;

namespace Talrafen.UI
{
    /// <summary>
    /// Camera that renders a 3D character for the UI; it is on only while needed.
    /// </summary>
    public class UiCamera : MonoBehaviour
    {
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
