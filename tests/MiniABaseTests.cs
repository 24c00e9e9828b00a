/*
 * Runs a dummy minigame through `MinigameState`: the intro texts appear, `CloseWithScore` shows
 * the end panel, and closing it ends the state. A score of 100 wins and unlocks the dummy, while
 * 99 loses and leaves a sound playing after two seconds. In both cases the state keeps the score
 * and the game is destroyed.
 */
using Talrafen.Minigame;
using Talrafen.Savegame;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniABaseTests : MiniATest
    {
        [Theory]
        [InlineData(100, "won")]
        [InlineData(99, "lost")]
        public void DummyShowsIntroThenEndPanelAndItsCloseEndsTheState(int score, string end)
        {
            var prefab = Prefab("Dummy");
            Panels(prefab.transform, Clip(1), Clip(3));
            Set(prefab.AddComponent<MinigameDummy>(), ("introTitle", Term("Title", "Quiz")), ("introText", Term("Intro", "Answer well")));
            // Entering the state instantiates the prefab, so the test finds the clone instead of
            // using the prefab.
            var state = new MinigameState(prefab.GetComponent<MinigameDummy>());
            state.OnEnter(null);
            Host.Tick();
            var game = Object.FindObjectOfType<MinigameDummy>();
            var panels = game.GetComponentInChildren<MinigamePanelContainer>();
            Assert.True(panels.transform.Find("Intro").gameObject.activeSelf);
            Assert.Equal("Quiz", panels.transform.Find("Intro/Title").GetComponent<TMP_Text>().text);
            Assert.Equal("Answer well", panels.transform.Find("Intro/Text").GetComponent<TMP_Text>().text);
            Assert.Null(EndText(game));

            game.CloseWithScore(score);
            Assert.Equal(end, EndText(game));
            // While the end panel is up, the quit panel is hidden.
            Assert.False(panels.transform.Find("Quit").gameObject.activeSelf);
            Host.Run(2);
            Assert.Equal(score < 100, Sounding());
            Assert.Equal(score >= 100, SaveGame.HasUnlockedMinigame(MinigameDummy.ID));

            CloseEnd(game);
            Host.Tick();
            // Closing the end panel passes the score to the state and destroys the game on the
            // next tick.
            Assert.Equal(score, state.Score);
            Assert.False(game);
        }
    }
}
