/*
 * Tests the video minigame, where magnifiers over clues open a yes/no prompt and then a choice of
 * picture options worth points. Build creates video data with two real hints, clue1 and clue2,
 * each having a "right" option worth 2, a "nope" option worth 0, and a special option worth 3 set
 * to replace option index 1; clue2's special option lists the key item. It adds one wrong hint and
 * builds the progress texts, three magnifiers, the three dialogs and the win panel. Open clicks a
 * magnifier and answers the prompt; Choose clicks an option by its sprite, checks the description
 * shown and dismisses the text dialog.
 */
using System.Linq;
using Talrafen.GameState;
using Talrafen.Minigame;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Data = Talrafen.Minigame.MinigameVideoData;

namespace Talrafen.Tests
{
    public class MiniBVideoTests : MiniBTest
    {
        private MinigameVideo _game;
        private YesNoDialog _yesNo;
        private MinigameVideoOptionsDialog _options;
        private MinigameVideoTextDialog _text;
        private MinigameVideoMagnifierBase[] _magnifiers;
        private GameStateItem _item;
        private readonly Sprite _right = NewSprite(), _wrong = NewSprite(), _special = NewSprite();

        /// <summary>
        /// Fills an option's sprite, points and description term in one call, for plain and special
        /// options alike.
        /// </summary>
        private static T Option<T>(T option, Sprite sprite, int points, string text) where T : Data.HintOption =>
            Set(option, ("option", sprite), ("points", points), ("description", Term(text)));

        private Data.Hint Hint(string id, params GameStateItem[] items) => Set(new Data.Hint(), ("id", id), ("title", Term(id)),
            ("specialOption", Set(Option(new Data.SpecialHintOption(), _special, 3, "special"), ("itemsToUnlockHint", items), ("replaceOptionIndex", 1))),
            ("options", new[] { Option(new Data.HintOption(), _right, 2, "right"), Option(new Data.HintOption(), _wrong, 0, "nope") }));

        private void Build()
        {
            _item = Asset<GameStateItem>("key");
            var button = PrefabUi("Option");
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            // The wrong hint has only an id and a title; opening its magnifier shows
            // textOnWrongChoice instead of options.
            var fake = Set(new Data.WrongHint(), ("id", "fake"), ("title", Term("fake")));
            var data = Host.Asset<Data>("video", ("textOnWrongChoice", Term("fake!")),
                ("hints", new[] { Hint("clue1"), Hint("clue2", _item) }), ("wrongHints", new[] { fake }));
            Host.Build(() =>
            {
                var root = Ui("Video");
                _game = root.AddComponent<MinigameVideo>();
                var progress = root.AddComponent<MinigameVideoProgressHandler>();
                Panels(root);
                foreach (var field in new[] { "textCurrentPoints", "textMaxPoints", "textFoundHints", "textNumHints" })
                    Host.Set(progress, field, Ui<TextMeshProUGUI>(field, root));
                var container = Ui("Magnifiers", root);
                // Magnifiers link to hints through hintID, and their child order gives _magnifiers
                // indices 0 for clue1, 1 for clue2 and 2 for fake.
                Host.Set(Ui<MinigameVideoMagnifierReal>("Clue1", container), "hintID", "clue1");
                Host.Set(Ui<MinigameVideoMagnifierReal>("Clue2", container), "hintID", "clue2");
                Host.Set(Ui<MinigameVideoMagnifierFake>("Fake", container), "hintID", "fake");
                _yesNo = Ui<YesNoDialog>("YesNo", root);
                // The prompt template contains {hintName}, which Open checks has been replaced by
                // the magnifier's title.
                Set(_yesNo, ("speechTextFieled", Ui<TextMeshProUGUI>("Text", _yesNo)), ("speechText", Term("Look at {hintName}?")));
                _options = Ui<MinigameVideoOptionsDialog>("Options", root);
                Set(_options, ("optionContainer", Ui("Container", _options).transform), ("optionButtonPrefab", button));
                _text = Ui<MinigameVideoTextDialog>("Text", root);
                Host.Set(_text, "textField", Ui<TextMeshProUGUI>("Label", _text));
                // All dialogs start hidden so the tests can tell when each one opens.
                foreach (var dialog in new Component[] { _yesNo, _options, _text })
                    dialog.gameObject.SetActive(false);
                Set(_game, ("videoData", data), ("yesNoDialog", _yesNo), ("optionsDialog", _options), ("textDialog", _text),
                    ("magnifierContainer", container.transform), ("winPanel", Ui("Win", root)));
                _magnifiers = container.GetComponentsInChildren<MinigameVideoMagnifierBase>();
            });
            Host.Tick();
        }

        /// <summary>
        /// Reads a progress text by object name, which matches the progress field it was assigned
        /// to.
        /// </summary>
        private string Shown(string field) => _game.transform.Find(field).GetComponent<TMP_Text>().text;

        private void Open(int magnifier, bool yes = true)
        {
            ExecuteEvents.Execute(_magnifiers[magnifier].gameObject, Pointer(Vector2.zero), ExecuteEvents.pointerClickHandler);
            Assert.Equal($"Look at {_magnifiers[magnifier].GetTitle()}?", _yesNo.GetComponentInChildren<TMP_Text>().text);
            if (yes)
                _yesNo.PressedYes();
            else
                _yesNo.PressedNo();
            Host.Tick();
        }

        /// <summary>
        /// Collects the sprite of every Image under the options dialog, in child order, so index 1
        /// is the second option.
        /// </summary>
        private Sprite[] OptionSprites => _options.GetComponentsInChildren<Image>().Select(i => i.sprite).ToArray();

        private void Choose(Sprite sprite, string text)
        {
            _options.GetComponentsInChildren<Button>().First(b => b.GetComponent<Image>().sprite == sprite).onClick.Invoke();
            Assert.Equal(text, _text.GetComponentInChildren<TMP_Text>().text);
            _text.OnPressedButton();
        }

        [Fact]
        public void RealCluesOptionsGivePointsAndSpecialOptionWins()
        {
            Build();
            // Acquiring the key before play unlocks clue2's special option.
            GameStateItem.Acquire(_item);
            Assert.Equal("5", Shown("textMaxPoints"));
            Open(0);
            // A wrong choice scores 0 and leaves the magnifier in place. Assert.True on it uses
            // Unity's implicit bool, which is true while the object is not destroyed.
            Choose(_wrong, "nope");
            Assert.Equal("0", Shown("textCurrentPoints"));
            Assert.True(_magnifiers[0]);
            Open(0);
            Choose(_right, "right");
            Host.Tick();
            // After the right choice and a tick, the magnifier is destroyed and one hint counts as
            // found.
            Assert.False(_magnifiers[0]);
            Assert.Equal("1", Shown("textFoundHints"));

            Open(1);
            Assert.Same(_special, OptionSprites[1]);
            // The special option sits at index 1 in place of "nope". Choosing it brings the points
            // to 5 (2 + 3), which wins: the end panel reads "won" and the win panel is active.
            Choose(_special, "special");
            Assert.Equal("5", Shown("textCurrentPoints"));
            Assert.True(EndShown(_game, "won"));
            Assert.True(_game.transform.Find("Win").gameObject.activeSelf);
        }

        [Fact]
        public void FakeClueCostsAPointAndSpecialOptionNeedsItsItems()
        {
            Build();
            Open(0);
            Choose(_right, "right");
            // The fake clue shows textOnWrongChoice without any options. After dismissing it and a
            // tick, that magnifier is gone and the points fall from 2 to 1.
            Open(2);
            Assert.Equal("fake!", _text.GetComponentInChildren<TMP_Text>().text);
            _text.OnPressedButton();
            Host.Tick();
            Assert.False(_magnifiers[2]);
            Assert.Equal("1", Shown("textCurrentPoints"));

            // Answering no closes the prompt without showing the options dialog.
            Open(1, false);
            Assert.False(_options.gameObject.activeSelf);
            Open(1);
            // Without the key item, clue2 offers no special option.
            Assert.DoesNotContain(_special, OptionSprites);
        }
    }
}
