/*
 * Attaches a UI representation to a world object. It creates the representation from a prefab,
 * hands it to the interaction container, and on each LateUpdate moves it to this object's
 * position. It mirrors the component's enabled state and a showing flag onto the representation,
 * and destroys the representation with this object. Init can be called before or after Start, and
 * _started decides which of the two does the container handoff.
 */
namespace Talrafen.WorldManagement
{
    using System;

    using UnityEngine;

    public class UiRepresentationSpawner : MonoBehaviour
    {
        [SerializeField]
        private UiRepresentation _prefab;

        private UiRepresentation _uiRepresentation;

        /// <summary>
        /// Set at the end of Start so that a later Init parents its own instance immediately.
        /// </summary>
        private bool _started;

        [SerializeField]
        private bool _showing;

        public void Init(UiRepresentation prefab)
        {
            _uiRepresentation = Instantiate(prefab);
            // The component's own enabled flag, so a representation created while the component is
            // disabled starts out hidden.
            _uiRepresentation.SetEnabled(enabled);
            _uiRepresentation.SetShowing(_showing);
            if (_started)
            {
                InitTransform();
            }
        }

        private void Start()
        {
            if (_uiRepresentation == null && _prefab != null)
            {
                Init(_prefab);
            }
            if (_uiRepresentation != null)
            {
                InitTransform();
            }

            _started = true;
        }

        private void InitTransform()
        {
            ObjectContainers.InteractionContainer.Add(_uiRepresentation.transform);
            // SetParent keeps the world scale by adjusting the local scale, so the scale is reset
            // to one after parenting.
            _uiRepresentation.transform.localScale = Vector3.one;
        }

        private void LateUpdate()
        {
            if (_uiRepresentation != null)
            {
                // Runs after the frame's Update calls, so the representation follows where this
                // object ended up this frame.
                _uiRepresentation.UpdatePosition(transform.position);
            }
        }

        public void Show()
        {
            if (_uiRepresentation != null)
            {
                _uiRepresentation.SetShowing(true);
            }

            // The flag is kept even without an instance, so a later Init starts with the same
            // visibility.
            _showing = true;
        }

        public void Hide()
        {
            if (_uiRepresentation != null)
            {
                _uiRepresentation.SetShowing(false);
            }

            _showing = false;
        }

        public void Emphasis(Action onFinish)
        {
            if (_uiRepresentation != null)
            {
                _uiRepresentation.Emphasis(onFinish);
            }
        }

        public void Highlight(bool value)
        {
            if (_uiRepresentation != null)
            {
                _uiRepresentation.Highlight(value);
            }
        }

        public GameObject GetObject()
        {
            // Creates the representation on demand, so callers can obtain it before Start has run.
            if (_uiRepresentation == null && _prefab != null)
            {
                Init(_prefab);
            }

            return _uiRepresentation == null ? null : _uiRepresentation.gameObject;
        }

        private void OnEnable()
        {
            if (_uiRepresentation != null)
            {
                _uiRepresentation.SetEnabled(true);
            }
        }

        private void OnDisable()
        {
            if (_uiRepresentation != null)
            {
                _uiRepresentation.SetEnabled(false);
            }
        }

        private void OnDestroy()
        {
            if (_uiRepresentation != null)
            {
                Destroy(_uiRepresentation.gameObject);
            }
        }
    }
}
