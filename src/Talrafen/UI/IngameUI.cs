using UnityEngine;

namespace Talrafen.UI
{
    /// <summary>
    /// The in-game HUD. It is shown while the player moves freely and hidden otherwise.
    /// </summary>
    public class IngameUI : MonoBehaviour
    {
        private static IngameUI _instance;

        private void Awake()
        {
            _instance = this;
        }

        public static void SetVisibility(bool visible)
        {
            if (_instance)
            {
                _instance.gameObject.SetActive(visible);
            }
        }
    }
}
