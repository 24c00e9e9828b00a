/*
 * Sets up the game-wide services in a fixed order (game state, hotspot manager, player movement
 * and rotation controllers, interaction container) and migrates stored saves only after all of
 * them exist.
 */
using Talrafen.GameState.Application;
using Talrafen.Navigation;
using Talrafen.Savegame;
using Talrafen.WorldManagement;
using UnityEngine;

namespace Talrafen
{
    /// <summary>
    /// Creates the game's managers before the first scene loads.
    /// </summary>
    public static class GameStartup
    {
        /// <summary>
        /// BeforeSceneLoad makes Unity call this once per run, ahead of the first scene's Awake
        /// calls.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Initialize()
        {
            DefaultGameState.Create();
            DefaultHotspotManager.Create();
            DefaultPlayerMovementController.Create();
            DefaultPlayerRotationController.Create();
            ObjectContainers.InteractionContainer = new DefaultObjectContainerController();
            SaveGame.Migrate();
        }
    }
}
