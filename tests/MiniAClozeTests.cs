/*
 * Tests for the cloze minigame. Its script text "The {1} is\n{0}." is laid out in 200-wide rows,
 * with one-slot gaps, and two options start in a source area. `Build` creates the data and the
 * row, word, gap and item prefabs, then assembles the game inside `Host.Build`. `Drag` replays a
 * full pointer sequence from an item onto a gap, or onto empty space. The tests cover the layout,
 * replacement in one-slot gaps, submit enabling, colours, the end result, and how rows reflow when
 * words are taken out.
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
    public class MiniAClozeTests : MiniATest
    {
        private MinigameFilmScript _game;
        private Transform _text;
        private Button _submit;

        // Gaps numbered out of reading order: "sky" (option 1) fills the first gap, "cold" (option 0) the second.
        // "is" wraps for width, the line break starts the third row.
        private void Build()
        {
            var data = Host.Asset<ClozeData>("script", ("title", Term("Film", "Film")), ("text", Term("Script", "The {1} is\n{0}.")),
                ("options", new[] { Term("Cold", "cold"), Term("Sky", "sky") }));
            // Row, word (40x20), gap and item (60x20) prefabs; the gap's item container holds at
            // most one entry.
            var row = Prefab("Row");
            row.AddComponent<HorizontalLayoutGroup>();
            var word = Prefab("Word", 40, 20);
            Ui<TextMeshProUGUI>("Label", word);
            var gap = Prefab("Gap");
            var held = Ui<LayoutGroupManager>("Items", gap);
            held._maxEntries = 1;
            gap.AddComponent<LayoutElement>();
            Set(gap.AddComponent<DropArea>(), ("_itemContainer", held));
            var item = Prefab("Item", 60, 20);
            Ui<TextMeshProUGUI>("Label", item);
            item.AddComponent<CanvasGroup>();
            item.AddComponent<Image>();
            Host.Build(() =>
            {
                new GameObject("Main Camera", typeof(Camera));
                var root = Ui("FilmScript");
                _game = root.AddComponent<MinigameFilmScript>();
                Panels(root);
                var cloze = Ui<QuestionManagerCloze>("Cloze", root);
                var source = Ui("Source", cloze, typeof(LayoutGroupManager), typeof(DropArea));
                Host.Set(source.GetComponent<DropArea>(), "_itemContainer", source.GetComponent<LayoutGroupManager>());
                var text = Ui<FlowGridLayout>("Text", cloze);
                ((RectTransform)text.transform).sizeDelta = new Vector2(200, 100);
                Host.Set(text, "_horizontalPrefab", row.GetComponent<HorizontalLayoutGroup>());
                _submit = Ui<Button>("Submit", root);
                _submit.onClick.AddListener(_game.Submit);
                Set(cloze, ("_source", source.GetComponent<DropArea>()), ("_text", text), ("_textPrefab", word.transform), ("_gapPrefab", gap.GetComponent<DropArea>()),
                    ("_itemPrefab", item.AddComponent<DragItem>()), ("_dragArea", Ui<LayoutGroupManager>("DragArea", cloze)), ("submitButton", _submit));
                Set(_game, ("_cloze", cloze), ("_title", Ui<TextMeshProUGUI>("Title", root)), ("_question", data));
                _text = text.transform;
            });
            Host.Tick();
        }

        private DragItem Item(string name) => _game.GetComponentsInChildren<DragItem>().First(i => i.GetName() == name);

        /// <summary>
        /// Gaps are indexed in hierarchy order: `Gap(0)` is the first gap in the text, `Gap(1)` the
        /// second.
        /// </summary>
        private DropArea Gap(int i) => _text.GetComponentsInChildren<DropArea>()[i];

        private static void Drag(DragItem item, DropArea gap)
        {
            var pointer = Pointer(item.transform.position, item.gameObject);
            ExecuteEvents.Execute(item.gameObject, pointer, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(item.gameObject, pointer, ExecuteEvents.beginDragHandler);
            // Without a gap the pointer moves to a far-away point and no drop is sent.
            pointer.position = gap ? (Vector2)gap.transform.position : new Vector2(-300, -300);
            ExecuteEvents.Execute(item.gameObject, pointer, ExecuteEvents.dragHandler);
            if (gap)
                ExecuteEvents.Execute(gap.gameObject, pointer, ExecuteEvents.dropHandler);
            ExecuteEvents.Execute(item.gameObject, pointer, ExecuteEvents.endDragHandler);
        }

        [Fact]
        public void OptionsDraggedIntoTheNumberedGapsWinAfterSubmit()
        {
            Build();
            Assert.Equal("Film", _game.transform.Find("Title").GetComponent<TMP_Text>().text);
            Assert.Equal(3, _text.childCount);
            // Entries without a text component are identified by name, so the gap clone appears as
            // "Gap(Clone)".
            Assert.Equal(new[] { "The", "", "Gap(Clone)", "" }, _text.GetChild(0).Cast<Transform>().Select(t => t.GetComponentInChildren<TMP_Text>()?.text ?? t.name));
            Assert.Equal("is", _text.GetChild(1).GetComponentInChildren<TMP_Text>().text);
            Assert.Equal(_text.GetChild(2), Gap(1).transform.parent);
            Assert.Equal(65, Gap(0).GetComponent<LayoutElement>().minWidth);
            // Submit stays disabled until every gap is filled.
            Assert.False(_submit.interactable);

            Drag(Item("sky"), Gap(1));
            // The gap holds one entry, so dropping "cold" puts "sky" back in the source and leaves
            // one item in the gap.
            Drag(Item("cold"), Gap(1));
            var source = _game.transform.Find("Cloze/Source");
            Assert.Equal(source, Item("sky").transform.parent);
            Assert.Equal(1, Gap(1).GetItemCount());
            // A drag that ends outside every gap leaves "sky" in the source.
            Drag(Item("sky"), null);
            Assert.Equal(source, Item("sky").transform.parent);
            // Submitting while disabled does nothing, so no end panel appears.
            Click(_submit);
            Host.Run(2);
            Assert.Null(EndText(_game));

            // Filling the remaining gap with its right option enables submit.
            Drag(Item("sky"), Gap(0));
            Assert.True(_submit.interactable);
            Click(_submit);
            Assert.Equal(Color.green, Item("sky").GetComponent<Image>().color);
            Assert.Equal(Color.green, Item("cold").GetComponent<Image>().color);
            // After submit, right answers turn green and items stop blocking raycasts.
            Assert.False(Item("sky").GetComponent<CanvasGroup>().blocksRaycasts);
            Host.Run(1.9f);
            Assert.Null(EndText(_game));
            // The end panel appears exactly 2 seconds after submit.
            Host.Run(0.1f);
            Assert.Equal("won", EndText(_game));
            Assert.True(SaveGame.HasUnlockedMinigame(MinigameFilmScript.ID));
        }

        [Fact]
        public void TakingWordsOutOfTheTextKeepsItsLineBreak()
        {
            Build();
            var dragArea = _game.transform.Find("Cloze/DragArea").GetComponent<LayoutGroupManager>();
            for (int i = 0; i < 2; i++)
                _text.GetComponent<FlowGridLayout>().RemoveItemTo((RectTransform)_text.GetChild(0).GetChild(0), dragArea);
            Host.Tick();
            // After the removal the wrapped row merges up, but the line break still starts its own
            // row, leaving two rows of three.
            Assert.Equal(new[] { 3, 3 }, _text.Cast<Transform>().Select(row => row.childCount));
        }

        [Fact]
        public void WordsInTheWrongGapsAreRedAndScoreZero()
        {
            Build();
            Drag(Item("cold"), Gap(0));
            Drag(Item("sky"), Gap(1));
            // With both options swapped, each item is marked red and the game ends lost with a
            // score of 0.
            Click(_submit);
            Assert.Equal(Color.red, Item("sky").GetComponent<Image>().color);
            Host.Run(2);
            Assert.Equal("lost", EndText(_game));
            Assert.Equal(0, _game.GetScore());
        }
    }
}
