/*
 * One selectable character in a picker. The owner registers a callback that receives this button
 * on click, and calls SetSelected to swap between the selected and idle looks.
 */
using Talrafen.GameState;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Talrafen.UI
{
    public class CharacterButton : MonoBehaviour
    {
        [SerializeField]
        private GameStateCharacter character = null;

        [SerializeField]
        private Image icon = null;

        [SerializeField]
        private Image selection = null;

        [SerializeField]
        private Image background = null;

        [SerializeField]
        private GameObject model = null;

        public GameStateCharacter Character => character;

        private Action<CharacterButton> _callback;

        private void Awake()
        {
        }

        private void Start()
        {
            var button = GetComponent<Button>();
            // Without a Button, both the click listener and the portrait setup are skipped.
            if (button == null)
            {
                Debug.LogError("CharacterButton is missing Button component.", this);
                return;
            }

            button.onClick.AddListener(OnClick);

            if (character.Portrait != null)
            {
                // Builds a sprite from the full portrait texture, with the pivot at its centre.
                icon.sprite = Sprite.Create(character.Portrait,
                    new Rect(0, 0, character.Portrait.width, character.Portrait.height), new Vector2(0.5f, 0.5f));
            }
        }

        public void SetCallback(Action<CharacterButton> callback)
        {
            _callback = callback;
        }

        
        private void OnClick()
        {
            _callback?.Invoke(this);
        }

        public void SetSelected(bool value)
        {
            // Selection and background are always opposite, and the model shows only while the
            // button is selected.
            selection.gameObject.SetActive(value);
            background.gameObject.SetActive(!value);
            model.SetActive(value);
        }
    }
}
