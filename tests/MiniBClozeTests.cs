/*
 * Tests the cloze article minigame, where the player drags word items from a source area into gaps
 * inside a text that the game lays out in rows. Build creates the word, gap, row and item prefabs
 * and the scene, then ticks once so the text and source are filled. Submit is enabled only while
 * every gap holds a word. Submitting hides it and Continue follows about a second later.
 * Continuing shows the won or lost panel, with each placed word coloured green or red.
 */
using System.Linq;
using Talrafen.Minigame;
using Talrafen.Savegame;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniBClozeTests : MiniBTest
    {
        private MinigameBuraksArticle _game;
        private Transform _source, _text;
        private Button _submit, _continue;

        // "The sky is / cold.": option 0 fills {0}, option 1 fills {1}.
        private void Build()
        {
            // {1} comes first in the text, so the first gap wants option 1 (sky) and the gap after
            // the line break wants option 0 (cold).
            var data = Host.Asset<ClozeData>("cloze", ("text", Term("The {1} is\n{0}.")),
                ("options", new[] { Term("cold"), Term("sky") }));
            var row = PrefabUi("Row");
            row.AddComponent<HorizontalLayoutGroup>();
            var word = Sized(PrefabUi("Word"), 40, 20);
            Ui<TextMeshProUGUI>("Label", word);
            var gap = PrefabUi("Gap");
            var items = Ui<LayoutGroupManager>("Items", gap);
            // Each gap holds at most one item; dropping onto a full gap sends the old word back to
            // the source, as the last test checks.
            items._maxEntries = 1;
            var background = Ui("Background", gap);
            gap.AddComponent<LayoutElement>();
            Set(gap.AddComponent<ClozeDropArea>(), ("_itemContainer", items), ("_backgroundChild", background));
            var item = Sized(PrefabUi("Item"), 60, 20);
            Ui<TextMeshProUGUI>("Label", item);
            item.AddComponent<CanvasGroup>();
            item.AddComponent<Image>();

            Host.Build(() =>
            {
                new GameObject("Main Camera", typeof(Camera));
                var root = Ui("Article");
                _game = root.AddComponent<MinigameBuraksArticle>();
                Panels(root);
                var cloze = Ui<QuestionManagerClozeTelsavan>("Cloze", root);
                var source = Ui("Source", cloze, typeof(LayoutGroupManager), typeof(DropArea));
                Host.Set(source.GetComponent<DropArea>(), "_itemContainer", source.GetComponent<LayoutGroupManager>());
                var text = Sized(Ui("Text", cloze, typeof(FlowGridLayoutTelsavan)), 200, 100).GetComponent<FlowGridLayoutTelsavan>();
                Host.Set(text, "_horizontalPrefab", row.GetComponent<HorizontalLayoutGroup>());
                _submit = Ui<Button>("Submit", root);
                _continue = Ui<Button>("Continue", root);
                // Continue starts hidden and is only expected after a submit.
                _continue.gameObject.SetActive(false);
                _submit.onClick.AddListener(_game.Submit);
                _continue.onClick.AddListener(_game.Continue);
                Set(cloze, ("_source", source.GetComponent<DropArea>()), ("_text", text), ("_textPrefab", word.transform),
                    ("_gapPrefab", gap.GetComponent<ClozeDropArea>()), ("_itemPrefab", item.AddComponent<DragItem>()),
                    ("_dragArea", Ui<LayoutGroupManager>("DragArea", root)), ("submitButton", _submit));
                Set(_game, ("_cloze", cloze), ("_title", Ui<TextMeshProUGUI>("Title", root)), ("_question", data),
                    ("submitButton", _submit), ("continueButton", _continue));
                _source = source.transform;
                _text = text.transform;
            });
            Host.Tick();
        }

        /// <summary>
        /// Searches from the root of the article, so the item is found whether it sits in the
        /// source, a gap or the drag area.
        /// </summary>
        private DragItem Item(string name) => _source.root.GetComponentsInChildren<DragItem>().First(i => i.GetName() == name);

        /// <summary>
        /// Gaps are numbered in text order, not by option index.
        /// </summary>
        private ClozeDropArea Gap(int index) => _text.GetComponentsInChildren<ClozeDropArea>()[index];

        private static void Drag(DragItem item, ClozeDropArea gap)
        {
            var go = item.gameObject;
            // pointerDrag is set to the item so the gap's drop handler knows what is dropped; the
            // drop goes to the gap between drag and end drag, as in a real drag.
            var data = Pointer(new Vector2(5, 5), go);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(gap.gameObject, data, ExecuteEvents.dropHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
        }

        private void SubmitAndContinue()
        {
            _submit.onClick.Invoke();
            Assert.False(_submit.gameObject.activeSelf);
            // Continue is still hidden 0.9 seconds after submit; after another 0.2 seconds its
            // click is invoked.
            Host.Run(0.9f);
            Assert.False(_continue.gameObject.activeSelf);
            Host.Run(0.2f);
            _continue.onClick.Invoke();
        }

        [Fact]
        public void ArticleWithLineBreakAndGapsOutOfOrderWinsFilledRightly()
        {
            Build();
            Assert.Equal(2, _source.childCount);
            // The gaps' rows sit at text indices 0 and 2, so the line break put the second gap on
            // a later row than the first.
            Assert.Equal(new[] { 0, 2 }, new[] { Gap(0), Gap(1) }.Select(g => g.transform.parent.GetSiblingIndex()));

            Drag(Item("sky"), Gap(0));
            Assert.False(_submit.interactable);
            Drag(Item("cold"), Gap(1));
            Host.Tick();
            Assert.True(_submit.interactable);
            // A filled gap hides its background.
            Assert.False(Gap(0).transform.Find("Background").gameObject.activeSelf);

            SubmitAndContinue();
            Assert.Equal(Color.green, Item("sky").GetComponent<Image>().color);
            Assert.True(EndShown(_game, "won"));
            Assert.True(SaveGame.HasUnlockedMinigame(MinigameBuraksArticle.ID));
        }

        [Fact]
        public void TakingWordsOutOfTheTextKeepsItsLineBreak()
        {
            Build();
            var dragArea = _game.transform.Find("DragArea").GetComponent<LayoutGroupManager>();
            for (int i = 0; i < 2; i++)
                _text.GetComponent<FlowGridLayoutTelsavan>().RemoveItemTo((RectTransform)_text.GetChild(0).GetChild(0), dragArea);
            Host.Tick();
            // After the layout tick the text has exactly two rows of three children each.
            Assert.Equal(new[] { 3, 3 }, _text.Cast<Transform>().Select(row => row.childCount));
        }

        [Fact]
        public void FullGapSendsItsWordBackAndWrongFillingLoses()
        {
            Build();
            Drag(Item("sky"), Gap(0));
            // The gap is full, so dropping cold there sends sky back to the source.
            Drag(Item("cold"), Gap(0));
            Assert.Same(_source, Item("sky").transform.parent);
            Assert.False(_submit.interactable);

            Drag(Item("sky"), Gap(1));
            // Both gaps are filled, though with the wrong words, and that alone enables submit.
            Assert.True(_submit.interactable);
            SubmitAndContinue();
            Assert.All(new[] { "cold", "sky" }, word => Assert.Equal(Color.red, Item(word).GetComponent<Image>().color));
            Assert.True(EndShown(_game, "lost"));
        }
    }
}
