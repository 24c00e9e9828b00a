/*
 * The movement state lets the player look around and lets pointer events reach hotspots. Awake
 * registers the singleton and adds a disabled physics raycaster, limited to the Hotspot layer, to
 * the main camera. Start asks StateManager to switch to this state, and OnEnter and OnExit turn
 * the raycaster, the camera rotation and the in-game UI on or off together.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Talrafen.State
{
    public class MovementState : MonoBehaviour, State
    {
        #region Private Fields

        [SerializeField] private Navigation.PlayerMovement _playerMovement;

        [SerializeField] private Navigation.CameraRotation _cameraRotation;

        private PhysicsRaycaster _raycaster;

        private static MovementState _instance;
        public static MovementState Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion

        private void Awake()
        {
            _instance = this;

            _raycaster = Camera.main.gameObject.AddComponent<PhysicsRaycaster>();
            // The mask holds only the Hotspot layer's bit; for example, layer 8 gives 256.
            _raycaster.eventMask = 1 << LayerMask.NameToLayer("Hotspot");
            _raycaster.enabled = false;
        }
        private void OnDestroy()
        {
            _instance = null;
        }

        #region Methods
        private void Start()
        {
            StateManager.SwitchState(this);
        }

        public void OnEnter(State previousState)
        {
            _raycaster.enabled = true;
            _cameraRotation.enabled = true;
            
            UI.IngameUI.SetVisibility(true);
        }

        public void OnExitHotspot()
        {
            // Leaving for a hotspot uses the same teardown as any other exit.
            OnExit();
        }

        public void OnExit()
        {
            _raycaster.enabled = false;
            _cameraRotation.enabled = false;
            
            UI.IngameUI.SetVisibility(false);
        }

        #endregion
    }
}
