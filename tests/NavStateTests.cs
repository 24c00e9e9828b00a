/*
 * Tests game states switched through StateManager.SwitchState. The dialogue state runs a tree and
 * reports its result, the Webby menu opens from the HUD and nests page canvases, and the minigame
 * state keeps the score of a closed game. Plain builds a level with one hotspot at the origin and
 * a dialogue tree made of the given steps; Free then shows whether control is back with movement.
 */
using Talrafen.Dialogue;
using Talrafen.GameState;
using Talrafen.Minigame;
using Talrafen.Navigation;
using Talrafen.State;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class NavStateTests : NavTest
    {
        private TreeController _dialogue;

        private void Plain(params NodeCanvas.Framework.ActionTask[] dialogue) => Level(() =>
        {
            _dialogue = Tree<TreeController>(new GameObject("Dialogue"), dialogue);
            return Spot("A", Vector3.zero);
        });

        [Fact]
        public void DialogueRunsTreeWithCameraShotAndBoolThenReportsAndRestoresCamera()
        {
            var flag = Asset<GameStateBool>("met");
            var shot = new GameObject("Shot").transform;
            shot.position = new Vector3(3, 2, 1);
            shot.rotation = Quaternion.Euler(0, 90, 0);
            // The shot at (3, 2, 1) with yaw 90 makes the camera look along +x. The steps run in
            // order, and the Talk holds the dialogue open so the mid-dialogue state can be
            // checked.
            Plain(new SetCameraToTask { target = shot }, new SetGameStateBoolTask { target = flag, value = true }, new Talk());
            Host.Tick();
            bool? result = null;
            StateManager.SwitchState(new DialogueState(_dialogue, r => result = r));
            Near(shot.position, Cam.transform.position);
            Near(Vector3.right, Cam.transform.forward);
            Assert.True(GameStateBool.Get(flag));
            Assert.Null(result);

            // Ending with false reports false and puts the camera back at the player's origin,
            // looking along +z.
            Talk.Current.End(false);
            Assert.False(result);
            Near(Vector3.zero, Cam.transform.position);
            Near(Vector3.forward, Cam.transform.forward);
        }

        [Fact]
        public void DialogueLeftEarlyReportsNothingAndMissingCameraTargetOnlyWarns()
        {
            // A null camera target logs a warning, and the tree still reaches its Talk.
            Plain(new SetCameraToTask { target = (Transform)null }, new Talk());
            Host.Tick();
            var reported = false;
            StateManager.SwitchState(new DialogueState(_dialogue, _ => reported = true));
            Assert.True(Logged(LogType.Warning, "Camera target missing."));
            Assert.NotNull(Talk.Current);
            Assert.False(Free);
            // Leaving for movement before the Talk ends stops the tree without calling the result
            // callback and frees input.
            StateManager.SwitchState(Moving);
            Assert.False(_dialogue.isRunning);
            Assert.False(reported);
            Assert.True(Free);
        }

        [Fact]
        public void WebbyButtonOpensOneMenuWhosePagesReturnToItAndClosingReturnsToMovement()
        {
            GameStateItem.Acquire(Asset<GameStateItem>("key"));
            var menu = Ui("Menu");
            var pageButton = Ui("Open", menu.GetComponent<RectTransform>()).AddComponent<FullscreenUIButton>();
            Host.Set(pageButton, "_canvasToShow", Ui("Page").AddComponent<ModalCanvas>());
            menu.AddComponent<WebbyMenu>();
            GameObject mark = null;
            Level(() =>
            {
                var webby = Ui("Webby", Hud.transform);
                With(webby.AddComponent<WebbyMenuButton>(), ("_menuPrefab", menu.GetComponent<WebbyMenu>()), ("_exclamationMark", mark = Child("Mark", webby)));
                return Spot("A", Vector3.zero);
            });
            Host.Tick();
            // After an item is acquired, the button's exclamation mark is expected active; while
            // moving, the camera's raycaster must hit only the Hotspot layer.
            Assert.True(mark.activeSelf);
            Assert.True(Free);
            Assert.Equal(1 << LayerMask.NameToLayer("Hotspot"), (int)Cam.GetComponent<PhysicsRaycaster>().eventMask);

            Hud.GetComponentInChildren<Button>().onClick.Invoke();
            var open = Object.FindObjectOfType<WebbyMenu>();
            Assert.False(Free);
            // A page opened from the menu closes back into the same menu, which stays the only
            // menu and keeps input taken.
            open.GetComponentInChildren<FullscreenUIButton>().OnClick();
            GameObject.Find("Page(Clone)").GetComponent<ModalCanvas>().Close();
            Host.Tick();
            Assert.Null(GameObject.Find("Page(Clone)"));
            Assert.Single(Object.FindObjectsOfType<WebbyMenu>());
            Assert.False(Free);

            open.Close();
            Host.Tick();
            Assert.Null(Object.FindObjectOfType<WebbyMenu>());
            Assert.True(Free);
        }

        [Fact]
        public void MinigameStateKeepsScoreOfClosedMinigame()
        {
            var prefab = Ui("Game");
            var panels = Ui("Panels", prefab.transform).AddComponent<MinigamePanelContainer>();
            // The panel container's fields are filled by name with minimal objects before the
            // prefab is used.
            foreach (var panel in new[] { "introPanel", "endPanel" })
                Host.Set(panels, panel, Ui(panel, panels).transform);
            foreach (var text in new[] { "introTitle", "introTextField", "endTextField" })
                Host.Set(panels, text, Ui(text, panels).AddComponent<TextMeshProUGUI>());
            Host.Set(panels, "btnQuit", Ui("Quit", panels).AddComponent<Button>());
            var game = prefab.AddComponent<MinigameDummy>();
            Plain();
            Host.Tick();
            // The state is kept so its score can be read after the game object is gone: winning
            // and then closing leave 100.
            var state = new MinigameState(game);
            StateManager.SwitchState(state);
            Host.Tick();
            var running = Object.FindObjectOfType<MinigameDummy>();
            running.Win();
            running.GetComponentInChildren<MinigamePanelContainer>().CloseGame();
            Host.Tick();
            Assert.Equal(100, state.Score);
            Assert.Null(Object.FindObjectOfType<MinigameDummy>());
            Assert.True(Free);
        }
    }
}
