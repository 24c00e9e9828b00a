/*
 * Tests the reverse image search screen. Entry creates media-browser assets with an id, thumbnail
 * and type, marked acquired or not. Build wires a single search result (a media entry mapped to a
 * page, a Webby comment and a quest) plus the navigation buttons, dropdown and pages into
 * ReverseImageSearch, registers a close callback on its ModalCanvas, and ticks once. The tests
 * click thumbnail buttons, wait through the loading page, and check which panels are active, the
 * Webby line and its voice-over, the quest state, and back, forward and close.
 */
using System.Collections.Generic;
using System.Linq;
using Talrafen.GameState;
using Talrafen.Minigame;
using Talrafen.Navigation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Media = Talrafen.Mediabrowser.GameStateMediaBrowser;

namespace Talrafen.Tests
{
    public class MiniBSearchTests : MiniBTest
    {
        private ReverseImageSearch _search;
        /// <summary>
        /// Buttons are stored by name so tests can invoke Close, Back, Forward and ToggleDropdown
        /// directly.
        /// </summary>
        private readonly Dictionary<string, Button> _buttons = new();
        private GameObject _page, _note, _loading, _default, _webby;
        private AudioSource _audio;
        /// <summary>
        /// Set by the ModalCanvas close callback; shows whether the whole screen closed.
        /// </summary>
        private bool _closed;

        private static Media Entry(string id, Media.Type type, bool acquired)
        {
            var entry = Host.Asset<Media>(id, ("id", id), ("thumbnailImage", NewSprite()), ("type", type));
            // Sets the entry's acquired state. In the first test, three acquired entries yield two
            // buttons, with the video left out and the unacquired image not shown.
            Media.Set(entry, acquired);
            return entry;
        }

        private void Build(Media image, GameStateQuest quest)
        {
            var prefab = PrefabUi("Button");
            // The button prefab holds a thumbnail Image with an AspectRatioFitter, referenced as
            // _image; ButtonOf matches buttons by this sprite.
            var thumbnail = Ui("Image", prefab, typeof(Image), typeof(AspectRatioFitter));
            Host.Set(prefab.AddComponent<ReverseImageSearchButton>(), "_image", thumbnail.GetComponent<Image>());
            Host.Build(() =>
            {
                var root = Ui("Search");
                _search = root.AddComponent<ReverseImageSearch>();
                _page = Ui("Page", root, typeof(ReverseImageSearchResult));
                _webby = Ui("Webby", root);
                Host.Set(_page.GetComponent<ReverseImageSearchResult>(), "_webbyContainer", _webby);
                // Only the given media entry has its own result page. The test registers a
                // voice-over clip at VoiceOver/Webby/Test/ followed by this comment's text.
                var result = new ReverseImageSearch.SearchResult { state = image, page = _page, comment = Term("Fake!"), completeQuest = quest };
                foreach (var name in new[] { "Close", "Back", "Forward", "ToggleDropdown" })
                    Host.Set(_search, "_button" + name, _buttons[name] = Ui<Button>(name, root));
                // The dropdown is sized 100 by 200; the toggle test expects it at y 200 when
                // closed and y 0 when open.
                var dropdown = Sized(Ui("Dropdown", root), 100, 200);
                Set(_search, ("_searchResults", new List<ReverseImageSearch.SearchResult> { result }), ("_buttonContainer", Ui("Buttons", root).transform),
                    ("_buttonPrefab", prefab.GetComponent<ReverseImageSearchButton>()), ("_dropdown", dropdown.transform),
                    ("_searchGroup", Ui("SearchGroup", root).transform), ("_loadingPage", _loading = Ui("Loading", root)),
                    ("_defaultResult", _default = Ui("Default", root)), ("_noImagesNote", _note = Ui("Note", root)), ("_webbyContainer", _webby),
                    ("_webbyLabel", Ui<TextMeshProUGUI>("Label", _webby)), ("_audioSource", _audio = root.AddComponent<AudioSource>()));
            });
            // The close callback is set before the first tick, so any close after start reaches
            // _closed.
            _search.GetComponent<ModalCanvas>().SetCloseCallback(() => _closed = true);
            Host.Tick();
        }

        /// <summary>
        /// Finds the one button whose first child Image shows the entry's thumbnail; Single throws
        /// if none or several match.
        /// </summary>
        private ReverseImageSearchButton ButtonOf(Media entry) =>
            _search.GetComponentsInChildren<ReverseImageSearchButton>().Single(b => b.GetComponentInChildren<Image>().sprite == entry.ThumbnailImage);

        [Fact]
        public void ResultPageOpensAfterLoadingWithWebbyAndBackForwardAndCloseWork()
        {
            var quest = Asset<GameStateQuest>("quest");
            var image = Entry("image", Media.Type.IMAGE, true);
            var poster = Entry("poster", Media.Type.POSTER, true);
            Entry("video", Media.Type.VIDEO, true);
            Entry("unknown", Media.Type.IMAGE, false);
            Host.Resource("VoiceOver/Webby/Test/Fake!", Clip());
            Build(image, quest);
            Assert.Equal(2, _search.GetComponentsInChildren<ReverseImageSearchButton>().Length);
            Assert.False(_note.activeSelf || _page.activeSelf || _webby.activeSelf);

            ButtonOf(image).OnClick();
            // At 1.4 s the loading page is still up. By 1.6 s the result page and Webby are
            // showing, the voice-over is playing, and the quest is completed.
            Host.Run(1.4f);
            Assert.True(_loading.activeSelf && !_page.activeSelf);
            Host.Run(0.2f);
            Assert.True(_page.activeSelf && _webby.activeSelf && _audio.isPlaying && !_loading.activeSelf);
            Assert.Equal("Fake!", _webby.GetComponentInChildren<TMP_Text>().text);
            Assert.Equal(GameStateQuest.State.Completed, GameStateQuest.Get(quest));

            // Back hides the page, stops the voice-over and enables Forward, which reopens the
            // page.
            _buttons["Back"].onClick.Invoke();
            Assert.False(_page.activeSelf || _audio.isPlaying);
            Assert.True(_buttons["Forward"].interactable);
            _buttons["Forward"].onClick.Invoke();
            Assert.True(_page.activeSelf);

            _buttons["Back"].onClick.Invoke();
            // An acquired entry without its own result opens the default result after loading.
            ButtonOf(poster).OnClick();
            Host.Run(1.6f);
            Assert.True(_default.activeSelf);
            // The first Close only leaves the default result; a second Close closes the screen.
            _buttons["Close"].onClick.Invoke();
            Assert.False(_default.activeSelf || _closed);
            _buttons["Close"].onClick.Invoke();
            Assert.True(_closed);
        }

        [Fact]
        public void WithoutImagesTheNoteStaysAndTheDropdownToggles()
        {
            // With the only entry unacquired and no quest, the no-images note stays visible.
            Build(Entry("image", Media.Type.IMAGE, false), null);
            Assert.True(_note.activeSelf);
            var dropdown = _search.transform.Find("Dropdown");
            var group = _search.transform.Find("SearchGroup");
            _buttons["ToggleDropdown"].onClick.Invoke();
            // After 1.1 s the first toggle has moved the dropdown to y 0 and the search group to y
            // 362. The second toggle returns them to 200 and 0.
            Host.Run(1.1f);
            Assert.Equal(0, dropdown.localPosition.y);
            Assert.Equal(362, group.localPosition.y);
            _buttons["ToggleDropdown"].onClick.Invoke();
            Host.Run(1.1f);
            Assert.Equal(200, dropdown.localPosition.y);
            Assert.Equal(0, group.localPosition.y);
        }
    }
}
