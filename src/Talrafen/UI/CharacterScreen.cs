/*
 * Lets the player pick a character for an episode and then start it. Start wires each character
 * button to OnClick and the start button to StartEpisode, then hides the screen until Show is
 * called with an episode. Selecting a character records the clicked button, highlights only that
 * button, and fills the name and info texts from the character's localization terms. Starting
 * clears the episode's saved progress and begins it with the selected character.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Savegame;
using TMPro;

namespace Talrafen.UI
{
    public class CharacterScreen : MonoBehaviour
    {
        /// <summary>
        /// Every entry needs a non-null button with a Character, or the default selection in
        /// SelectCharacter logs an error and selects nothing.
        /// </summary>
        [SerializeField] private CharacterButton[] _buttons;
        [SerializeField] private Button _startButton;
        private CharacterButton _selectedButton;
        private EpisodeDefinition _episode;

        [SerializeField] private TextMeshProUGUI _name;
        [SerializeField] private TextMeshProUGUI _longInfo;

        private void Awake()
        {
        }

        private void Start()
        {
            foreach (CharacterButton item in _buttons)
            {
                item.SetCallback(OnClick);
            }

            _startButton.onClick.AddListener(StartEpisode);
            
            // Hiding after the wiring keeps the screen hidden until a caller passes an episode
            // through Show.
            Hide();
        }

        public void Show(EpisodeDefinition episode)
        {
            _episode = episode;
            
            // On the first Show nothing is selected yet, so the first button is chosen. Later
            // calls reselect the earlier choice so its texts are shown again.
            if (_selectedButton == null)
                SelectCharacter(null);
            else
                SelectCharacter(_selectedButton.Character);
            
            SetVisible(true);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        private void SetVisible(bool value)
        {
            this.gameObject.SetActive(value);
        }

        private void OnClick(CharacterButton clickedButton)
        {
            _selectedButton = clickedButton;

            foreach (CharacterButton current in _buttons)
            {
                current.SetSelected(current == clickedButton);
            }

            SelectCharacter(clickedButton.Character);
        }

        private void SelectCharacter(GameStateCharacter character)
        {
            if (character == null)
            {
                // Each guard covers one case that would stop the first button from supplying a
                // character.
                if (_buttons.Length == 0 || _buttons[0] == null || _buttons[0].Character == null)
                {
                    Debug.LogError("Character selection buttons are not properly set up.", this);
                    return;
                }
                
                // OnClick passes a non-null Character back into this method, so the call recurses
                // only once.
                OnClick(_buttons[0]);
                return;
            }
            
            // The character's term strings are treated as localization keys, and LocalizedString
            // turns them into the text for the current language.
            _name.text = new LocalizedString(character.CharacterName);
            _longInfo.text = new LocalizedString(character.Info);
            _startButton.gameObject.SetActive(true);
        }

        private void StartEpisode()
        {
            if (_selectedButton == null)
            {
                Debug.LogWarning("No character selected. Cannot start episode.");
                return;
            }
            
            // The button is made non-interactable so further clicks cannot start the episode
            // again.
            _startButton.interactable = false;

            // The clear comes first, so the episode starts from fresh save data.
            SaveGame.ClearEpisode(_episode);
            SaveGame.StartEpisode(_episode, _selectedButton.Character);
        }
    }
}
