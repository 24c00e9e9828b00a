using UnityEngine;

namespace Talrafen.UI
{
    /// <summary>
    /// UI image that shows what a UiCamera renders.
    /// </summary>
    public class UiImage3d : MonoBehaviour
    {
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
