/*
 * By the time a test body runs, the game start has to have set up player movement and rotation,
 * the default interaction container and a stored last-played version of 2. The test then saves one
 * boolean, clears it and restores it from the saved text.
 */
using Talrafen.GameState;
using Talrafen.Navigation;
using Talrafen.WorldManagement;
using UnityEngine;
using Xunit;

namespace Talrafen.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartCreatesManagersAndStateSavesAndRestores()
        {
            Assert.NotNull(Player.Movement);
            Assert.NotNull(Player.Rotation);
            Assert.IsType<DefaultObjectContainerController>(ObjectContainers.InteractionContainer);
            Assert.Equal(2, PlayerPrefs.GetInt("LAST_PLAYED_VERSION"));

            var flag = Asset<GameStateBool>("flag");
            GameStateBool.Set(flag, true);
            var save = GameState.GameState.Save();
            GameState.GameState.Clear();
            Assert.False(GameStateBool.Get(flag));

            // Restore takes a database that lists the variables to bring back, so a database
            // holding only this flag is built before restoring.
            var database = Host.Asset<Talrafen.Inventory.GameStateDatabase>("db", ("_booleans", new System.Collections.Generic.List<GameStateBool> { flag }));
            GameState.GameState.Restore(save, database);
            Assert.True(GameStateBool.Get(flag));
        }
    }
}
