/*
 * Destroys the configured root object whenever the attached Button is clicked, using a listener
 * added in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.UI
{
    [RequireComponent(typeof(Button))]
    public class UiCloseButton : MonoBehaviour
    {
        [SerializeField] private GameObject rootObject;

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => { Destroy(rootObject); });
        }
    }
}
