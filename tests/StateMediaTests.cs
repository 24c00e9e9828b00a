/*
 * Covers media-browser entries: setting an entry acquired drives comparison listeners, and unseen
 * state is tracked per media type. The browser menu fills a content container with entry tiles
 * while a localized counter shows added entries against a total.
 */
using I2.Loc;
using Talrafen.GameState;
using Talrafen.Mediabrowser;
using Talrafen.Util;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Media = Talrafen.Mediabrowser.GameStateMediaBrowser;

namespace Talrafen.Tests
{
    public class StateMediaTests : StateTest
    {
        [Fact]
        public void EntriesAreAcquiredSeenOnceAcquiredAndHeard()
        {
            var poster = Asset<Media>("poster", ("type", Media.Type.POSTER));
            var shown = Compare<GameStateChangeSetGameObjectVisible>(poster, MathOperations.EQUAL, 1);
            Host.Tick();
            Assert.False(shown.gameObject.activeSelf);

            // Marking seen before the entry is acquired does not stick: after Set the poster still
            // counts as unseen.
            Media.MarkSeen(poster);
            Media.Set(poster, true);
            Assert.True(Media.Get(poster));
            Assert.True(shown.gameObject.activeSelf);
            Assert.Equal((true, false), (Media.HasUnseenOfType(Media.Type.POSTER), Media.HasUnseenOfType(Media.Type.MAP)));
            // A second MarkSeen, now that the poster is held, clears its unseen state. The map
            // type never had an unseen entry.
            Media.MarkSeen(poster);
            Assert.False(Media.HasUnseenOfType(Media.Type.POSTER));
            Media.Set(poster, false);
            Assert.False(shown.gameObject.activeSelf);
        }

        [Fact]
        public void MenuListsEntriesWithCurrentOfTotal()
        {
            // The entry prefab gets a thumbnail image and an Unseen child, which the test reads
            // back as child 0 of each tile.
            var prefab = Host.Prefab("Entry");
            var unseen = new GameObject("Unseen");
            unseen.transform.SetParent(prefab.transform);
            var entry = prefab.AddComponent<MediaBrowserEntry>();
            Host.Set(entry, "_thumbnail", prefab.AddComponent<Image>());
            Host.Set(entry, "_unseenMark", unseen);
            var counter = new GameObject("Counter");
            var text = counter.AddComponent<TextMeshProUGUI>();
            // The counter holds the current and total placeholders that the localization
            // parameters manager fills in.
            text.text = "{[current]} of {[total]}";
            var content = new GameObject("Content").AddComponent<RectTransform>();
            var menu = Build<MediaBrowserMenu>(("_mediaBrowserEntryPrefab", entry), ("_content", content),
                ("_parameter", counter.AddComponent<LocalizationParamsManager>()));
            var map = Asset<Media>("map");
            Media.Set(map, true);
            var status = Media.GetAll()[map];

            // Trace: Init(2) shows 0 of 2, and each Add raises current by one. After three adds
            // the shown total is raised to match, giving 3 of 3.
            menu.Init(2);
            Assert.Equal("0 of 2", text.text);
            menu.Add(map, status);
            Assert.Equal("1 of 2", text.text);
            Media.MarkSeen(map);
            menu.Add(map, status);
            menu.Add(map, status);
            Assert.Equal("3 of 3", text.text);
            var tiles = content.GetComponentsInChildren<MediaBrowserEntry>(true);
            Assert.Equal(3, tiles.Length);
            // The first tile was added while the map was unseen and shows its mark. The second was
            // added after MarkSeen and hides it.
            Assert.Equal((true, false), (tiles[0].transform.GetChild(0).gameObject.activeSelf, tiles[1].transform.GetChild(0).gameObject.activeSelf));
        }
    }
}
