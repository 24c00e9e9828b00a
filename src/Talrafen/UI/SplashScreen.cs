/*
 * Fades the logo from fully transparent white to opaque white over _duration, then loads the Menu
 * scene directly when the fade completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.SceneManagement;

namespace Talrafen.UI
{
    public class SplashScreen : MonoBehaviour
    {
        [SerializeField] private float _duration;
        [SerializeField] private Image _logo;

        void Start()
        {
            _logo.color = new Color(1, 1, 1, 0);
            _logo.DOColor(Color.white, _duration)
                .OnComplete(ChangeScene);
        }

        private void ChangeScene()
        {
            // Fully qualified because the namespace and the class share the same name.
            SceneManagement.SceneManagement.LoadSceneDirect(SceneNames.Menu);
        }
    }
}
