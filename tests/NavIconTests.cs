/*
 * Tests the screen icon that a spawner makes for a world object. The spawner sits on a child of a
 * "Thing" object and puts its UiRepresentation under the level's icon container. The icon follows
 * the thing's screen point, and it shows only while the spawner is showing and enabled and the
 * thing is in front of the camera. A border variant pins off-screen targets to the screen edge,
 * and emphasis and highlight animate the icon's scale.
 */
using Talrafen.WorldManagement;
using UnityEngine;
using Xunit;

namespace Talrafen.Tests
{
    public class NavIconTests : NavTest
    {
        private UiRepresentationSpawner _spawner;
        /// <summary>
        /// The spawned instance, fetched from the spawner by the field name _uiRepresentation; the
        /// tests follow it rather than the prefab.
        /// </summary>
        private UiRepresentation Shown => Host.Get<UiRepresentation>(_spawner, "_uiRepresentation");
        private Transform Thing => _spawner.transform.parent;

        /// <summary>
        /// Builds a level whose only content is the Thing at (0, 0, 10), straight ahead of the
        /// camera; returning null leaves the level without a default hotspot.
        /// </summary>
        private void Marker(bool border = false) => Level(() =>
        {
            var prefab = Ui("Mark").AddComponent<UiRepresentation>();
            Host.Set(prefab, "_borderVisualization", border);
            _spawner = Spawner(new GameObject("Thing"), "Icon", prefab, showing: true);
            Thing.position = new Vector3(0, 0, 10);
            return null;
        });

        [Fact]
        public void IconUnderContainerFollowsScreenPointShowsOnlyWhenShowingEnabledAndInFront()
        {
            Marker();
            Host.Tick();
            Assert.Same(Icons, Shown.transform.parent);
            Assert.True(Shown.gameObject.activeSelf);
            // The point 10 m straight ahead lands at screen (960, 540), with its depth kept as z.
            Near(new Vector3(960, 540, 10), Shown.transform.position);
            Thing.position = new Vector3(2, 1, 10);
            Host.Tick();
            Near(Cam.WorldToScreenPoint(Thing.position), Shown.transform.position);
            _spawner.Hide();
            Assert.False(Shown.gameObject.activeSelf);
            _spawner.Show();
            _spawner.enabled = false;
            Assert.False(Shown.gameObject.activeSelf);
            _spawner.enabled = true;
            Assert.True(Shown.gameObject.activeSelf);
            Cam.transform.rotation = Quaternion.Euler(0, 180, 0);
            Host.Tick();
            Assert.False(Shown.gameObject.activeSelf);
        }

        /// <summary>
        /// A target 20 m to the right at 10 m depth pins at x 1900 with angle 0. A target 20 m up
        /// pins at y 1060 with the icon turned 90 degrees. Once the target is back in view, the
        /// border icon hides.
        /// </summary>
        [Theory]
        [InlineData(20f, 0f, 1900f, 540f, 0f)]
        [InlineData(0f, 20f, 960f, 1060f, 90f)]
        public void BorderIconClampsToScreenEdgeAndHidesOnScreen(float x, float y, float screenX, float screenY, float angle)
        {
            Marker(border: true);
            Thing.position = new Vector3(x, y, 10);
            Host.Tick();
            Assert.True(Shown.gameObject.activeSelf);
            Near(new Vector3(screenX, screenY), (Vector2)Shown.transform.position, 0.5f);
            Assert.Equal(angle, Shown.transform.eulerAngles.z, 1);
            Thing.position = new Vector3(0, 0, 10);
            Host.Tick();
            Assert.False(Shown.gameObject.activeSelf);
        }

        [Fact]
        public void EmphasisCallsBackAtItsEndAndHighlightPulsesUntilEnded()
        {
            Marker();
            Host.Tick();
            var done = false;
            _spawner.Emphasis(() => done = true);
            // Emphasis has not called back after 0.4 s but has after 0.55 s, and it leaves the
            // scale at one.
            Host.Run(0.4f);
            Assert.False(done);
            Host.Run(0.15f);
            Assert.True(done);
            Near(Vector3.one, Shown.transform.localScale);

            _spawner.Highlight(true);
            Host.Run(0.5f);
            Near(Vector3.one * 1.2f, Shown.transform.localScale, 0.01f);
            _spawner.Highlight(false);
            Host.Run(0.3f);
            Near(Vector3.one, Shown.transform.localScale);
        }
    }
}
