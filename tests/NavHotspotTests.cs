/*
 * Tests hotspot navigation. TwoSpots builds a level with hotspot A at the origin and B ten units
 * ahead along z, both with a move interaction. A links to B with an optional path, which can be
 * authored from B to A with the inverted flag passed, and B links back to A without a path. A is
 * returned as the level's default spot. The tests click hotspots, wait for the walker, and check
 * its position, the camera direction, which hotspots are clickable, the current hotspot, and id
 * registration, saving and logging.
 */
using System;
using Talrafen.Interactions;
using Talrafen.Navigation;
using Talrafen.Util;
using Talrafen.WorldManagement;
using UnityEngine;
using Xunit;

namespace Talrafen.Tests
{
    public class NavHotspotTests : NavTest
    {
        private Hotspot _a, _b;

        private void TwoSpots(bool path = true, bool inverted = false, Action more = null, bool prefabPoint = false) => Level(() =>
        {
            _a = Spot("A", Vector3.zero, "a", null, typeof(InteractionEventMove));
            PointFromPrefab = prefabPoint;
            _b = Spot("B", new Vector3(0, 0, 10), "b", "General/Yes", typeof(InteractionEventMove));
            // With path false the link gets no path. When inverted, the path runs from B to A and
            // the inverted flag is passed along.
            Link(_a, _b, !path ? null : inverted ? Path(_b.Position, _a.Position) : Path(_a.Position, _b.Position), inverted);
            Link(_b, _a);
            more?.Invoke();
            return _a;
        });

        [Fact]
        public void ClickOnIdleHotspotWalksAlongPathThenActivatesIt()
        {
            TwoSpots(prefabPoint: true);
            Host.Tick();
            Assert.Equal(Vector3.zero, Walker.transform.position);
            Assert.True(Clickable(_b));
            Assert.False(Clickable(_a));

            // Removing the save key first lets the final assert show that arriving at B wrote
            // SAVEGAME_ep.
            PlayerPrefs.DeleteKey("SAVEGAME_ep");
            Click(_b);
            Assert.False(Free);
            // At 2.5 s the walker is partway along the path, off the straight line in x, with the
            // camera turned toward positive x; B cannot be clicked during the walk.
            Host.Run(2.5f);
            var halfway = Walker.transform.position;
            Assert.InRange(halfway.x, 2f, 5f);
            Assert.InRange(halfway.z, 0.5f, 5f);
            Assert.True(Cam.transform.forward.x > 0.1f);
            Assert.False(Clickable(_b));

            // By 5.5 s the walker stands on B, which becomes current; A turns clickable and B does
            // not.
            Host.Run(3f);
            Assert.Equal(_b.Position, Walker.transform.position);
            Assert.Same(_b, HotspotManager.CurrentHotspot);
            Assert.True(Clickable(_a));
            Assert.False(Clickable(_b));
            Assert.True(Free);
            Assert.True(PlayerPrefs.HasKey("SAVEGAME_ep"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WalkFollowsInvertedPathOrGoesStraightWithEasedProgress(bool path)
        {
            TwoSpots(path, inverted: true);
            Host.Tick();
            Click(_b);
            Host.Run(2.5f);
            var halfway = Walker.transform.position;
            if (path)
                Assert.InRange(halfway.x, 2f, 5f);
            else
                Near(new Vector3(0, 0, 3.08f), halfway, 0.05f);
            Host.Run(3f);
            Assert.Equal(_b.Position, Walker.transform.position);
        }

        [Theory]
        [InlineData("b", "B")]
        [InlineData("none", "A")]
        public void SpawnerUsesEntryHotspotElseDefaultAndIdsRegister(string entry, string expected)
        {
            Hotspot c = null;
            // The entry id selects the start: "b" starts at B, rotated 90 degrees so the camera
            // faces right, while an unknown id falls back to A facing forward.
            EntryHotspot.SetId(entry);
            TwoSpots(more: () =>
            {
                _b.transform.rotation = Quaternion.Euler(0, 90, 0);
                c = Spot("C", Vector3.one);
                // C's UUID "c" registers it in the manager under that id and becomes its SaveID.
                Host.Set(c.gameObject.AddComponent<UUIDComponent>(), "_uuid", "c");
                // A second spot with id "a" makes the manager log the duplicate-ID error.
                Spot("Twin", Vector3.one, "a");
            });
            Host.Tick();
            Assert.Equal(expected, ((Hotspot)HotspotManager.CurrentHotspot).name);
            Near(expected == "B" ? Vector3.right : Vector3.forward, Cam.transform.forward);
            Assert.Same(c, HotspotManager.GetHotspot("c"));
            Assert.Equal("c", c.SaveID);
            Assert.True(Logged(LogType.Error, "Duplicate ID added to HotspotManager: 'a'"));
        }

        [Fact]
        public void SpawnerWithoutHotspotLogsError()
        {
            // A level with no hotspot logs an error when it starts.
            Level(null);
            Host.Tick();
            Assert.True(Logged(LogType.Error, "Initial hotspot could not be found."));
        }

        [Fact]
        public void HideAllShowAllAndDragOrClickOnNonIdleHotspotDoesNotWalk()
        {
            TwoSpots();
            Host.Tick();
            HotspotManager.HideAll();
            Assert.False(Clickable(_b));
            HotspotManager.ShowAll();
            Assert.True(Clickable(_b));
            // A click that is a drag on B and a click on the current hotspot A start no walk:
            // after 6 s the walker is still at the origin.
            Click(_b, drag: true);
            Click(_a);
            Host.Run(6f);
            Assert.Equal(Vector3.zero, Walker.transform.position);
            Assert.Same(_a, HotspotManager.CurrentHotspot);
        }

        [Fact]
        public void ClickPointShowsIconAndLabelScalesAreaAndEmphasisesWhenSelected()
        {
            TwoSpots();
            Host.Tick();
            // Reads the spawned UI representation behind ClickPoint/Icon or ClickPoint/Label.
            UiRepresentation Shown(Hotspot h, string part) =>
                Host.Get<UiRepresentation>(h.transform.Find("ClickPoint/" + part).GetComponent<UiRepresentationSpawner>(), "_uiRepresentation");
            Assert.True(Shown(_b, "Icon").gameObject.activeSelf);
            // B's label shows its General/Yes term as "Yes". A has no label term, so the first
            // child of its label stays inactive.
            Assert.Equal("Yes", Shown(_b, "Label").GetComponentInChildren<TMPro.TMP_Text>(true).text);
            Assert.False(Shown(_a, "Label").transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(Vector3.one, _b.transform.Find("ClickPoint/Area").localScale);
            var particles = _b.transform.Find("ClickPoint").GetComponent<ParticleSystem>();

            Click(_b);
            // Clicking starts the click point's particles; the icon is still shown one tick later
            // and hidden after 0.6 s.
            Assert.True(particles.isPlaying);
            Host.Tick();
            Assert.True(Shown(_b, "Icon").gameObject.activeSelf);
            Host.Run(0.6f);
            Assert.False(Shown(_b, "Icon").gameObject.activeSelf);
        }

        [Fact]
        public void DisableHotspotDeactivatesItsObjectOnlyAtStart()
        {
            Hotspot hidden = null;
            // DisableHotspot hides the spot at start only; reactivating it later stays in effect.
            TwoSpots(more: () => (hidden = Spot("Hidden", Vector3.one)).gameObject.AddComponent<DisableHotspot>());
            Host.Tick();
            Assert.False(hidden.gameObject.activeSelf);
            hidden.gameObject.SetActive(true);
            Host.Tick();
            Assert.True(hidden.gameObject.activeSelf);
        }
    }
}
