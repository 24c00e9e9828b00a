/*
 * Exercises the memory minigame end to end through its UI. Build wires a card prefab, the hint and
 * question dialogs, the feedback panel and a five-heart bar into the game's serialized fields,
 * then ticks once so the game can deal its cards. The tests turn cards with pointer-down events
 * and wait out each flip before reading card images, hint text, the feedback panel and the number
 * of full hearts. Card picks cards by the string value of their private _type field, so pair
 * lookups follow the order the container holds them in.
 */
using System.Collections.Generic;
using System.Linq;
using Talrafen.Minigame;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniBMemoryTests : MiniBTest
    {
        private MinigameMemory _game;
        private Transform _container;
        private MinigameMemoryHintDialog _hint;
        private MinigameMemoryQuestionDialog _question;
        private MemoryFeedbackPanel _feedback;
        /// <summary>
        /// FullHearts tells full hearts from empty ones by sprite identity, so this instance is
        /// kept and the empty heart gets a separate NewSprite.
        /// </summary>
        private readonly Sprite _full = NewSprite();

        private void Build()
        {
            // The card and option prefabs are made before Host.Build. The game places cards under
            // the container, and Answer later finds the question buttons under the dialog by their
            // Label text.
            var card = PrefabUi("Card");
            card.AddComponent<MemoryCard>();
            var option = PrefabUi("Option");
            Ui<TextMeshProUGUI>("Label", option);
            option.AddComponent<Button>();
            // One question with a single correct and a single wrong answer, so Answer("right") or
            // Answer("wrong") decides the outcome.
            var data = Host.Asset<MinigameMemoryQuestionData>("q", ("correctAnswer", Term("right")), ("wrongAnswers", new[] { Term("wrong") }));
            Host.Build(() =>
            {
                var root = Ui("Memory");
                _game = root.AddComponent<MinigameMemory>();
                Panels(root);
                // Cards are counted and searched only under this nested MemoryContainer.
                _container = Ui("MemoryContainer", Ui("MemoryArea", Ui("Panel", Ui("ContainerGame", root)))).transform;
                _hint = Ui<MinigameMemoryHintDialog>("Hint", root);
                Host.Set(_hint, "textField", Ui<TextMeshProUGUI>("Text", _hint));
                _question = Ui<MinigameMemoryQuestionDialog>("Question", root);
                Set(_question, ("textField", Ui<TextMeshProUGUI>("Text", _question)), ("_optionPrefab", option), ("_optionContainer", Ui("Options", _question)));
                _feedback = Ui<MemoryFeedbackPanel>("Feedback", root);
                Set(_feedback, ("_spriteLeft", Ui<Image>("Left", _feedback)), ("_spriteRight", Ui<Image>("Right", _feedback)));
                var bar = Ui<MemoryHealthBar>("Hearts", root);
                // Five heart images give the five lives that the lose test counts down from.
                for (int i = 0; i < 5; i++)
                    Ui<Image>("Heart", bar);
                Set(bar, ("_fullHeartSprite", _full), ("_emptyHeartSprite", NewSprite()));
                Set(_game, ("_memorycardPrefab", card.GetComponent<MemoryCard>()), ("_healthBar", bar), ("_questionDialog", _question), ("_hintDialog", _hint),
                    ("_feedbackPanel", _feedback), ("_menuBackground", Ui("Background", root)), ("_questions", new List<MinigameMemoryQuestionData> { data }));
                // Each hint text field gets a term named after the field itself, so HintText can
                // be compared against plain names like "wrongPair".
                foreach (var field in new[] { "wrongPair", "goldiPair", "wrongAnswer", "correctAnswer", "wrongGoldiAnswer", "correctGoldiAnswer" })
                    Host.Set(_game, "_" + field + "Text", Term(field));
                // Every face sprite is a distinct instance, which lets Front comparisons tell
                // cards apart by reference.
                foreach (var name in new[] { "Save1", "Save2", "Bluetooth1", "Bluetooth2", "Goldi", "Mouse", "Update1", "Update2", "Wifi1", "Wifi2" })
                    Host.Set(_game, "_sprite" + name, NewSprite());
            });
            // One tick after building lets the game start and deal its cards.
            Host.Tick();
        }

        /// <summary>
        /// Returns the n-th card whose _type converts to the given string; n = 1 selects the second
        /// copy of a pair.
        /// </summary>
        private MemoryCard Card(string type, int n = 0) =>
            _container.GetComponentsInChildren<MemoryCard>().Where(c => Host.Get<object>(c, "_type").ToString() == type).ElementAt(n);

        private static void Turn(MemoryCard card)
        {
            // A pointer-down turns the card, and the 0.6 s wait lets the flip finish before
            // anything else is checked.
            ExecuteEvents.Execute(card.gameObject, Pointer(Vector2.zero), ExecuteEvents.pointerDownHandler);
            Host.Run(0.6f);
        }

        private void TurnPair(string type1, string type2)
        {
            Turn(Card(type1));
            // When both types match, the second card must be the other copy (index 1); otherwise
            // the same card would be turned twice.
            Turn(Card(type2, type1 == type2 ? 1 : 0));
        }

        private static Sprite Front(MemoryCard card) => Host.Get<Sprite>(card, "_frontImage");

        /// <summary>
        /// Null while the hint dialog is hidden, so asserts also show whether a hint appeared at
        /// all.
        /// </summary>
        private string HintText => _hint.gameObject.activeSelf ? _hint.transform.Find("Text").GetComponent<TMP_Text>().text : null;

        private void Answer(string text)
        {
            // Clicks the first question button whose label matches, then ticks so the answer is
            // handled.
            _question.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<TMP_Text>().text == text).onClick.Invoke();
            Host.Tick();
        }

        private int FullHearts => _game.transform.Find("Hearts").GetComponentsInChildren<Image>().Count(i => i.sprite == _full);

        [Fact]
        public void MatchingPairsAreRemovedWithFeedbackAndFourPairsWin()
        {
            Build();
            // Build deals 12 cards into the container.
            Assert.Equal(12, _container.childCount);
            foreach (var type in new[] { "SAVE", "BLUETOOTH", "REFRESH", "WIFI" })
            {
                var pair = new[] { Card(type), Card(type, 1) };
                TurnPair(type, type);
                // A matched pair disables both card images instead of removing the cards.
                Assert.All(pair, c => Assert.False(c.GetComponent<Image>().enabled));
                Assert.True(_feedback.gameObject.activeSelf);
                // The feedback panel's right image shows the front of the second card turned.
                Assert.Same(Front(pair[1]), _feedback.transform.Find("Right").GetComponent<Image>().sprite);
                _feedback.OnPressedButton();
                Host.Run(0.6f);
            }
            // After the four listed pairs the end panel reads "won".
            Assert.True(EndShown(_game, "won"));
        }

        [Fact]
        public void WrongPairQuestionCostsAHeartAndGoldiQuestionWinsItBack()
        {
            Build();
            var wifi = Card("WIFI");
            TurnPair("SAVE", "WIFI");
            // Right after a wrong pair, the WIFI card still shows its front. After 1 s the
            // wrong-pair hint appears.
            Assert.Same(Front(wifi), wifi.GetComponent<Image>().sprite);
            Host.Run(1f);
            Assert.Equal("wrongPair", HintText);
            _hint.Close();
            // A wrong answer drops the hearts from 5 to 4 and shows the wrongAnswer hint. Once
            // that hint closes and 0.6 s pass, the WIFI card is face down again.
            Answer("wrong");
            Assert.Equal(4, FullHearts);
            Assert.Equal("wrongAnswer", HintText);
            _hint.Close();
            Host.Run(0.6f);
            Assert.NotSame(Front(wifi), wifi.GetComponent<Image>().sprite);

            // A GOLDI pair shows the goldiPair hint after the feedback closes. Answering its
            // question correctly restores the lost heart, back to 5.
            TurnPair("GOLDI", "GOLDI");
            _feedback.OnPressedButton();
            Assert.Equal("goldiPair", HintText);
            _hint.Close();
            Answer("right");
            Assert.Equal(5, FullHearts);
            Assert.Equal("correctGoldiAnswer", HintText);
            _hint.Close();
        }

        [Fact]
        public void MouseCardSwapsTwoCardsAndNoHeartsLose()
        {
            Build();
            // Records the child order so the mouse card's swap can be detected afterwards.
            var order = _container.Cast<Transform>().ToList();
            Turn(Card("MOUSE"));
            Host.Run(1.6f);
            // After the mouse card's 1.6 s effect, exactly two positions in the container hold a
            // different card.
            Assert.Equal(2, _container.Cast<Transform>().Where((t, i) => t != order[i]).Count());

            // Each wrong pair answered wrongly costs one heart, from 4 down to 0. At zero the end
            // panel reads "lost".
            for (int heart = 4; heart >= 0; heart--)
            {
                TurnPair("SAVE", "WIFI");
                Host.Run(1f);
                _hint.Close();
                Answer("wrong");
                Assert.Equal(heart, FullHearts);
                _hint.Close();
                Host.Run(0.6f);
            }
            Assert.True(EndShown(_game, "lost"));
        }
    }
}
