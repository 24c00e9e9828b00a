/*
 * Tests for the 1x1 multiplication minigame. `Build` creates the task data and the choice and
 * round-icon prefabs, then assembles the game with its choice and round panels inside
 * `Host.Build`, and ticks once so the first question is shown. `Asked` recovers the current task
 * by matching the formatted question text, and `Choose` clicks a choice whose number does or does
 * not equal that task's answer. The tests check round colours, button state, question timing, the
 * end result and the score, and that every task can be drawn.
 */
using System.Collections.Generic;
using System.Linq;
using Talrafen.Minigame;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniA1x1Tests : MiniATest
    {
        /// <summary>
        /// Three tasks whose first listed choice is the right answer, as set by `Task`.
        /// </summary>
        private readonly Minigame1x1Data.MathTask[] _tasks = { Task("2x3", 6, 5, 8), Task("3x3", 9, 6, 12), Task("4x2", 8, 6, 10) };
        private Minigame1x1 _game;
        private TMP_Text _question;
        private Transform _choices;
        private Transform _rounds;

        /// <summary>
        /// An empty `choices` array would throw, since its first entry becomes the right answer.
        /// </summary>
        private static Minigame1x1Data.MathTask Task(string problem, params int[] choices) =>
            new Minigame1x1Data.MathTask { mathProblem = problem, choices = choices, rightAnswer = choices[0] };

        private void Build(int toSolve)
        {
            // `toSolve` sets how many rounds are played and how many round icons appear.
            var data = Host.Asset<Minigame1x1Data>("tasks", ("questionPhrase", Term("Phrase", "What is {mathproblem}?")), ("mathTasks", _tasks), ("_tasksToSolve", toSolve));
            var choice = Prefab("Choice");
            Ui<TextMeshProUGUI>("Number", choice);
            choice.AddComponent<Image>();
            var pick = Set(choice.AddComponent<Minigame1x1Choice>(), ("button", choice.AddComponent<Button>()), ("btnText", choice.GetComponentInChildren<TMP_Text>()));
            // The choice's button is wired to `OnBtnPressed`, so the simulated click reaches the
            // choice.
            Host.Wire(choice.GetComponent<Button>().onClick, pick, nameof(pick.OnBtnPressed));
            var icon = Prefab("Icon");
            Ui<TextMeshProUGUI>("Number", icon);
            icon.AddComponent<Image>();
            Host.Build(() =>
            {
                var root = Ui("1x1");
                _game = root.AddComponent<Minigame1x1>();
                Panels(root);
                var choices = Ui<ChoicePanelHandler>("Choices", root);
                var rounds = Ui<RoundsPanelHandler>("Rounds", root);
                _question = Ui<TextMeshProUGUI>("Question", root);
                (_choices, _rounds) = (choices.transform, rounds.transform);
                Set(choices, ("choiceButtonPrefab", choice), ("choicePanel", choices.gameObject));
                Set(rounds, ("roundsIconPrefab", icon), ("roundsPanel", rounds.gameObject), ("activeColor", Color.blue));
                Set(_game, ("questions", data), ("choicePanelHandler", choices), ("roundsPanelHandler", rounds), ("questionText", _question));
            });
            Host.Tick();
        }

        /// <summary>
        /// Throws if the question text matches no task.
        /// </summary>
        private Minigame1x1Data.MathTask Asked() => _tasks.First(t => _question.text == $"What is {t.mathProblem}?");

        private Color Icon(int i) => _rounds.GetChild(i).GetComponent<Image>().color;

        private Minigame1x1Choice Choose(bool right)
        {
            // Picks the first choice whose number matches the right answer when `right` is true,
            // or differs from it otherwise.
            var choice = _choices.GetComponentsInChildren<Minigame1x1Choice>().First(c => (c.Number == Asked().rightAnswer) == right);
            Click(choice);
            return choice;
        }

        [Fact]
        public void TasksAreAnsweredInTurnAndScoreIsTheShareOfRightAnswers()
        {
            Build(2);
            Assert.Equal(2, _rounds.childCount);
            // Round labels start at 1, so the second icon reads "2"; the current round is shown
            // blue.
            Assert.Equal("2", _rounds.GetChild(1).GetComponentInChildren<TMP_Text>().text);
            Assert.Equal(Color.blue, Icon(0));
            var first = Asked();
            // The displayed choices are the task's choices, possibly in another order.
            Assert.Equal(first.choices.OrderBy(n => n), _choices.GetComponentsInChildren<Minigame1x1Choice>().Select(c => c.Number).OrderBy(n => n));

            var chosen = Choose(true);
            Assert.Equal(Color.green, Icon(0));
            Assert.Equal(Color.green, chosen.GetComponent<Image>().color);
            // A right answer turns the round icon and the chosen button green and disables every
            // choice button.
            Assert.All(_choices.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
            Host.Run(0.5f);
            Assert.Equal(first.mathProblem, Asked().mathProblem);
            Host.Run(0.5f);
            // The next question appears after 0.5 s and before 1 s.
            Assert.NotEqual(first.mathProblem, Asked().mathProblem);
            Assert.Equal(Color.blue, Icon(1));

            Choose(false);
            Assert.Equal(Color.red, Icon(1));
            Assert.Null(EndText(_game));
            Host.Run(1);
            Assert.Equal("lost", EndText(_game));
            // One right answer out of two rounds gives a score of 50 and the "lost" end panel.
            Assert.Equal(50, _game.GetScore());
        }

        [Fact]
        public void TasksAreDrawnFromAllTasks()
        {
            var asked = new HashSet<string>();
            // Rebuilds with 20 fixed seeds; across them the first question covers all three tasks.
            for (int seed = 0; seed < 20; seed++)
            {
                Random.InitState(seed);
                Build(1);
                asked.Add(Asked().mathProblem);
            }
            Assert.Equal(3, asked.Count);
        }
    }
}
