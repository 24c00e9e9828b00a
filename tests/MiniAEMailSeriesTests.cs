/*
 * Plays the e-mail series minigame over two screens: an e-mail form with subject, sender and one
 * body dropdown, and a chat form with sender and body only. Which screen comes first is read from
 * the scene rather than assumed, so the checks hold for either order. Each screen opens with its
 * intro in the Webby panel. A wrong submit shows the retry text with a sound and unlocks the
 * dropdowns again. A right submit shows the outro and, one second after it is closed, loads the
 * next screen. Progress rises by half per solved screen.
 */
using System.Collections.Generic;
using System.Linq;
using Talrafen.Minigame;
using Talrafen.Savegame;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Talrafen.Tests.MiniAEMailTests;

namespace Talrafen.Tests
{
    public class MiniAEMailSeriesTests : MiniATest
    {
        /// <summary>
        /// Builds screen data whose subject line carries its own subject text and whose intro and
        /// outro texts end with the screen's name, which is how the test tells the two screens
        /// apart in the Webby panel. Every line comes from Line, so option 1 is the right one in
        /// each.
        /// </summary>
        private static MinigameEMailData Data(string name, string subject) => Host.Asset<MinigameEMailData>(name,
            ("subjectLine", Set(Line("Subject"), ("text", Term(name + "Subject", subject)))), ("senderLine", Line("Sender")), ("lines", new[] { Line("Body") }),
            ("intro", Term(name + "Intro", "Hello " + name)), ("outro", Term(name + "Outro", "Done " + name)));

        [Fact]
        public void WrongAnswersRetryAndEachSolvedScreenLoadsTheNextUntilAllWin()
        {
            MinigameEMailSeries game = null;
            var progress = new List<float>();
            Host.Build(() =>
            {
                var root = Ui("Series");
                game = root.AddComponent<MinigameEMailSeries>();
                Panels(root);
                var email = Ui("mail", root);
                var chat = Ui("chat", root);
                var webby = Ui("Webby", root);
                Ui<Button>("Ok", webby).onClick.AddListener(game.Retry);
                Ui<Button>("Submit", root).onClick.AddListener(game.Submit);
                // Both dropdown prefabs are built with a null parent, so they are prefabs the game
                // clones for body lines rather than objects in the scene.
                Set(game, ("datas", new List<MinigameEMailData> { Data("mail", "Invoice"), Data("chat", "-") }), ("emailDropdownPrefab", Dropdown("Line", null)),
                    ("chatDropdownPrefab", Dropdown("Bubble", null)), ("lineSubjectEmail", Dropdown("Subject", email)), ("lineSenderEmail", Dropdown("Sender", email)),
                    ("lineContainerEmail", Ui("Lines", email)), ("lineSenderChat", Dropdown("Sender", chat)), ("lineContainerChat", Ui("Lines", chat)),
                    ("objectsEmail", new[] { email }), ("objectsChat", new[] { chat }), ("webbyPanel", webby.transform),
                    ("webbyTextField", Ui<TextMeshProUGUI>("Text", webby)), ("wrongText", Term("SeriesWrong", "Try again")),
                    ("ProgressUpdated", new UnityEvent<float>()), ("wrongSound", Clip(1)));
            });
            game.ProgressUpdated.AddListener(progress.Add);
            Host.Tick();
            var webby = game.transform.Find("Webby");
            // Returns null while the panel is hidden, so Assert.Null checks that Ok closed it.
            string Webby() => webby.gameObject.activeSelf ? webby.Find("Text").GetComponent<TMP_Text>().text : null;
            string Screen() => game.transform.Find("mail").gameObject.activeSelf ? "mail" : "chat";
            // Reads the dropdowns of whichever screen is active, giving 3 on the e-mail screen
            // (subject, sender, body) and 2 on chat.
            List<TMP_Dropdown> Boxes() => game.transform.Find(Screen()).GetComponentsInChildren<EMailDropdown>().Select(Box).ToList();

            var first = Screen();
            Assert.NotEqual(first == "mail", game.transform.Find("chat").gameObject.activeSelf);
            Assert.Equal(first == "mail" ? 3 : 2, Boxes().Count);
            Assert.Equal("Hello " + first, Webby());
            Click(webby.Find("Ok"));
            Assert.Null(Webby());

            // Submitting untouched dropdowns leaves each at option 0, which is wrong on every
            // line.
            Click(game.transform.Find("Submit"));
            Host.Run(2);
            Assert.Equal("Try again", Webby());
            Assert.True(Sounding());
            Click(webby.Find("Ok"));
            // After the retry the dropdowns accept input again, and the failed attempt reported no
            // progress.
            Assert.All(Boxes(), b => Assert.True(b.interactable));
            Assert.Empty(progress);

            // Option 1 is the right one on every line built by Line.
            foreach (var box in Boxes())
                box.value = 1;
            Click(game.transform.Find("Submit"));
            Host.Run(2);
            Assert.Equal("Done " + first, Webby());
            Click(webby.Find("Ok"));
            // The next screen is loaded only after this extra second following the outro's Ok.
            Host.Run(1);
            Assert.Equal(new[] { 0.5f }, progress);
            var second = Screen();
            Assert.NotEqual(first, second);
            Assert.Equal(second == "mail" ? 3 : 2, Boxes().Count);
            Assert.Equal("Hello " + second, Webby());
            Click(webby.Find("Ok"));

            foreach (var box in Boxes())
                box.value = 1;
            Click(game.transform.Find("Submit"));
            Host.Run(2);
            Click(webby.Find("Ok"));
            Host.Run(1);
            Assert.Equal(new[] { 0.5f, 1f }, progress);
            Assert.Equal("won", EndText(game));
            Assert.True(SaveGame.HasUnlockedMinigame(MinigameEMailSeries.ID));
        }
    }
}
