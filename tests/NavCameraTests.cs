/*
 * Tests turning the camera by mouse or touch drags in a navigation level. Plain builds a level
 * whose only hotspot is at the origin, optionally adding an Image panel on the UI layer at
 * (500,500) under the HUD. Drag replays a path, ticking after each point, then releases. The tests
 * read the camera's Euler angles after each drag.
 */
using System;
using Talrafen.Minigame;
using Talrafen.Navigation;
using Talrafen.State;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class NavCameraTests : NavTest
    {
        private void Plain(bool uiPanel = false) => Level(() =>
        {
            if (uiPanel)
            {
                var panel = Ui("Panel", Hud.transform);
                panel.layer = LayerMask.NameToLayer("UI");
                panel.transform.position = new Vector3(500, 500);
                panel.AddComponent<Image>();
            }
            return Spot("A", Vector3.zero);
        });

        private static void Drag(bool touch, params Vector2[] path)
        {
            for (var i = 0; i < path.Length; i++)
            {
                if (touch)
                    (i == 0 ? (Action<int, Vector2>)Host.BeginTouch : Host.MoveTouch)(0, path[i]);
                else
                    Host.SetMousePosition(path[i]);
                if (!touch && i == 0)
                    Host.PressMouse();
                Host.Tick();
            }
            if (touch)
                Host.EndTouch(0);
            else
                Host.ReleaseMouse();
            Host.Tick();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DragTurnsCameraWithPitchClamped(bool touch)
        {
            Plain();
            Host.Tick();
            // A 540-pixel drag to the right turns yaw to 312 degrees, and moving the mouse after
            // release changes nothing.
            Drag(touch, new Vector2(500, 500), new Vector2(1040, 500));
            Assert.Equal(312f, Cam.transform.eulerAngles.y, 2);
            Host.SetMousePosition(new Vector2(1800, 500));
            Host.Tick();
            Assert.Equal(312f, Cam.transform.eulerAngles.y, 2);
            // A very large vertical drag is clamped to a pitch of 80 degrees and leaves yaw at
            // 312.
            Drag(touch, new Vector2(500, 500), new Vector2(500, 2500));
            Assert.Equal(80f, Cam.transform.eulerAngles.x, 2);
            Assert.Equal(312f, Cam.transform.eulerAngles.y, 2);
        }

        [Fact]
        public void DragStartingOverUiDoesNotTurn()
        {
            Plain(uiPanel: true);
            Host.Tick();
            // The drag starts on the UI panel at (500,500), so the camera keeps facing forward.
            Drag(false, new Vector2(500, 500), new Vector2(1040, 500));
            Near(Vector3.forward, Cam.transform.forward);
        }

        [Fact]
        public void TutorialTurnsViewAndClosesAfterEnoughRotation()
        {
            var prefab = Ui("Tutorial");
            var icon = Ui("Hand", prefab.transform);
            var text = Ui("Text", prefab.transform).AddComponent<CanvasGroup>();
            // The tutorial overlay's icon, text group and rotation speed of 360 are set before it
            // is shown as fullscreen UI.
            With(prefab.AddComponent<TutorialOverlay>(), ("_icon", icon.transform), ("_textContainer", text), ("_rotationSpeed", 360f));
            prefab.AddComponent<ModalCanvas>();
            Plain();
            Host.Tick();
            StateManager.SwitchState(new FullscreenUIState(prefab.GetComponent<ModalCanvas>(), true));
            Host.Tick();
            // The first 600-pixel drag turns yaw to 247.5 with the tutorial still open. The second
            // reaches 135, and 0.6 s later the tutorial is gone and control is free again.
            Drag(false, new Vector2(100, 500), new Vector2(700, 500));
            Assert.Equal(247.5f, Cam.transform.eulerAngles.y, 2);
            Assert.NotNull(GameObject.Find("Tutorial(Clone)"));
            Drag(false, new Vector2(700, 500), new Vector2(1300, 500));
            Host.Run(0.6f);
            Assert.Equal(135f, Cam.transform.eulerAngles.y, 2);
            Assert.Null(GameObject.Find("Tutorial(Clone)"));
            Assert.True(Free);
        }
    }
}
