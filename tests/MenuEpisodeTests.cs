/*
 * Tests for the episode start and end screens, the decide game run before the end panel, and the
 * buttons that leave a chapter, load the menu or end scene, or quit. BuildEnd places the decide
 * game's correct zone at x = -500 and its wrong zone at +500. It registers the statements as a
 * DecideDefinition under "Decide/E1", begins the episode and builds the end screen. Drop plays one
 * drag of the statement panel to a given x and reports the statement and the feedback that
 * followed.
 */
using System.Linq;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Savegame;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

namespace Talrafen.Tests
{
    public class MenuEpisodeTests : MenuTests
    {
        /// <summary>
        /// Set by BuildEnd; each test that uses it calls BuildEnd first.
        /// </summary>
        private EndEpisodeUI _end;

        /// <summary>
        /// Each bool becomes one question, with the term "true" or "false" and IsTrueCorrect equal
        /// to it. Only an episode whose decideGameResource names "Decide/E1" gets the decide game;
        /// the others go straight to the end panel.
        /// </summary>
        private void BuildEnd(EpisodeDefinition episode, params bool[] statements)
        {
            var decide = Prefab<DecideGame>("Decide");
            (Get<RectTransform>(decide, "correctZone").anchoredPosition, Get<RectTransform>(decide, "wrongZone").anchoredPosition) = (Vector2.left * 500, Vector2.right * 500);
            Host.Resource("Decide/E1", Host.Asset<DecideDefinition>("Decide", ("questions", statements.Select(t =>
                new DecideDefinition.QuestionPair { Question = Term(t ? "true" : "false"), IsTrueCorrect = t }).ToArray())));
            EpisodeManager.BeginEpisode(episode);
            _end = Build<EndEpisodeUI>(null, ("decideGamePrefab", decide));
            Host.Tick();
        }

        /// <summary>
        /// Sends begin drag, drag to (x, 0) and end drag to the drag panel. The feedback is any
        /// child whose name contains "Feedback". The Equal inside requires the panel to stay active
        /// exactly when no feedback appears, as with x = 0. Host.Run(2.1f) then lets time pass
        /// before the next drop.
        /// </summary>
        private static (string statement, string feedback) Drop(float x)
        {
            var game = Object.FindObjectOfType<DecideGame>();
            var statement = Text(game, "mainText");
            var panel = Get<DecideDragPanel>(game, "dragPanel").gameObject;
            var data = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(panel, data, ExecuteEvents.beginDragHandler);
            data.position = new Vector2(x, 0);
            ExecuteEvents.Execute(panel, data, ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(panel, data, ExecuteEvents.endDragHandler);
            var feedback = game.GetComponentsInChildren<RectTransform>().FirstOrDefault(t => t.name.Contains("Feedback"))?.name;
            Equal(feedback == null, panel.activeSelf);
            Host.Run(2.1f);
            return (statement, feedback);
        }

        [Fact]
        public void StartEpisodeShowsNameIconAndGoals()
        {
            // Three entries for two goals: the first two get the goal texts, and the third is
            // hidden.
            var episode = Episode("E1", ("learningGoals", new[] { Term("Goal A"), Term("Goal B") }));
            EpisodeManager.BeginEpisode(episode);
            var ui = Build<StartEpisodeUI>(null, ("entries", Enumerable.Range(0, 3).Select(i => Add<TextMeshProUGUI>(null).gameObject).ToArray()));
            Host.Tick();
            var entries = Get<GameObject[]>(ui, "entries");
            Equal(("Episode E1", episode.PanelIcon), (Text(ui, "subTitle"), Get<Image>(ui, "episodeIcon").sprite));
            Equal(new[] { "Goal A", "Goal B" }, entries.Take(2).Select(e => e.GetComponent<TextMeshProUGUI>().text));
            Equal(new[] { true, true, false }, entries.Select(e => e.activeSelf));
        }

        /// <summary>
        /// Two of the main quests and one side quest are done. With sideQuests 3 the texts are
        /// "2/4" and "1/3". With 0 the side text is "1/0" and its container is hidden. Reaching the
        /// end screen marks the episode completed.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        public void EndEpisodeShowsProgressAndCompletesEpisode(int sideQuests)
        {
            var episode = Episode("E1", ("numberOfSideQuests", sideQuests));
            foreach (var (id, kind) in new[] { ("m1", GameStateQuest.QuestKind.MAIN), ("m2", GameStateQuest.QuestKind.MAIN), ("s1", GameStateQuest.QuestKind.SIDE) })
                GameStateQuest.CompleteQuest(Host.Asset<GameStateQuest>(id, ("id", id), ("kind", kind)));
            BuildEnd(episode);
            True(Shown(_end, "endEpisodePanel") && !Shown(_end, "successCanvasGroup"));
            Equal(("2/4", "1/" + sideQuests), (Text(Get<ChapterProgress>(_end, "_progressMain"), "progressText"), Text(Get<ChapterProgress>(_end, "_progressSide"), "progressText")));
            Equal((sideQuests > 0, true), (Shown(_end, "_containerSide"), SaveGame.HasCompletedEpisode(episode)));
            Equal("You have completed Episode E1!", Text(_end, "_subtitle"));
        }

        /// <summary>
        /// Eight statements are given, yet the counter runs 1/7 to 7/7, so the test expects seven
        /// rounds. After the last correct drop the game object is destroyed, which makes (bool)game
        /// false. The end panel then shows with success alpha 1.
        /// </summary>
        [Fact]
        public void EndEpisodeRunsDecideGameFirst()
        {
            BuildEnd(Episode("E1", ("decideGameResource", "Decide/E1")), Enumerable.Repeat(true, 8).ToArray());
            False(Shown(_end, "endEpisodePanel"));
            var game = _end.GetComponentInChildren<DecideGame>();
            for (var i = 1; i <= 7; i++)
            {
                Equal($"{i}/7", Text(game, "counterText"));
                Equal(("true", "correctZoneFeedbackCorrect"), Drop(-500));
            }
            Equal((false, true, 1f), ((bool)game, Shown(_end, "endEpisodePanel"), Get<CanvasGroup>(_end, "successCanvasGroup").alpha));
        }

        /// <summary>
        /// The two statements may come in either order, so each expected feedback depends on the
        /// statement shown. A drop at x = 0 hits no zone and gives no feedback. If the first
        /// statement was "false", both answers are right and alpha is 1; otherwise both are wrong
        /// and alpha is 0.2.
        /// </summary>
        [Fact]
        public void DecideGameScoresByZoneAndStatement()
        {
            BuildEnd(Episode("E1", ("decideGameResource", "Decide/E1")), true, false);
            Equal((Text(Object.FindObjectOfType<DecideGame>(), "mainText"), null), Drop(0));
            var (first, firstFeedback) = Drop(500);
            Equal(first == "true" ? "wrongZoneFeedbackWrong" : "wrongZoneFeedbackCorrect", firstFeedback);
            var (second, secondFeedback) = Drop(-500);
            Equal(second == "true" ? "correctZoneFeedbackCorrect" : "correctZoneFeedbackWrong", secondFeedback);
            Equal(first == "false" ? 1f : 0.2f, Get<CanvasGroup>(_end, "successCanvasGroup").alpha);
        }

        /// <summary>
        /// The second Do before any answer must not open another prompt. The scene stays "" after
        /// no and becomes "Menu" after yes.
        /// </summary>
        [Fact]
        public void ExitGameAsksOnceThenLoadsMenu()
        {
            var exit = Build<ExitGameButton>(null, ("promptPrefab", Prefab<UIPrompt>("Prompt")));
            exit.Do();
            exit.Do();
            StartsWith("Do you want to leave this chapter", Answer(false));
            Equal("", Scene);
            exit.Do();
            Answer(true);
            Equal("Menu", Scene);
        }

        /// <summary>
        /// In the first round only e1 is completed, so the result is Menu. In the second, e1 and e2
        /// are both completed, so the End scene loads.
        /// </summary>
        [Fact]
        public void LoadMenuOrEndSceneOnceAllCompleted()
        {
            Build<LoadMainMenu>().Do();
            Host.Tick();
            Equal("Menu", Scene);
            EpisodeDefinition e1 = Episode("E1"), e2 = Episode("E2");
            foreach (var (completed, scene) in new[] { (e1, "Menu"), (e2, "End") })
            {
                Host.Load("E1_Room");
                SaveGame.CompleteEpisode(completed);
                Build<LoadEndScene>(null, ("_episodeCollection", Episodes(e1, e2))).Do();
                Host.Tick();
                Equal(scene, Scene);
            }
        }

        [Fact]
        public void ExitApplicationButtonAsksThenQuits()
        {
            Build<ExitApplicationButton>(null, ("promptPrefab", Prefab<UIPrompt>("Prompt"))).Do();
            Answer(true);
            True(Host.QuitRequested);
        }

        /// <summary>
        /// Without Escape, a tick does not quit; after Escape, the next tick requests the quit.
        /// </summary>
        [Fact]
        public void BackButtonQuitsOnEscape()
        {
            Build<BackButtonLogic>();
            Host.Tick();
            False(Host.QuitRequested);
            Host.PressKey(KeyCode.Escape);
            Host.Tick();
            True(Host.QuitRequested);
        }
    }
}
