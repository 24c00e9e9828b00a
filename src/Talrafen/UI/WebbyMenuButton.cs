using UnityEngine;
using UnityEngine.UI;
using Talrafen.GameState;
using Talrafen.Mediabrowser;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.UI
{
    /// <summary>
    /// Opens the WebbyMenu; its exclamation mark shows while something in it is unseen.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class WebbyMenuButton : MonoBehaviour
    {
        [SerializeField] private WebbyMenu _menuPrefab;
        [SerializeField] private GameObject _exclamationMark;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        // The HUD is shown again after every other state, so the mark is refreshed then.
        private void OnEnable()
        {
            UpdateExclamationMark();
        }

        public void UpdateExclamationMark()
        {
            _exclamationMark.SetActive(GameStateQuest.HasUnseen()
                                       || GameStateItem.HasUnseenItems()
                                       || GameStateMediaBrowser.HasUnseen());
        }

        private void OnClick()
        {
            StateManager.SwitchState(new WebbyUiState(_menuPrefab, null, menu => UpdateExclamationMark()));
        }
    }
}
