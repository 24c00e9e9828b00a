/*
 * Checks the single-screen e-mail minigame. After the first tick the game fills its line container
 * from the data, one dropdown per body line. A submit marks each dropdown green or red and locks
 * them all. With any line wrong, the lost panel appears two seconds later and closing it unlocks
 * the dropdowns. With all lines right, the won panel appears after two seconds and the game is
 * unlocked in the save data; the helpers here are shared with the series test.
 */
using System.Linq;
using Talrafen.Minigame;
using Talrafen.Savegame;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniAEMailTests : MiniATest
    {
        // A line whose option 1 is the right one.
        internal static MinigameEMailData.EMailLine Line(string text) => Set(new MinigameEMailData.EMailLine(), ("text", Term(text, text)),
            ("options", new[] { Option("fine", false), Option(text + " is odd", true) }));

        private static MinigameEMailData.Option Option(string text, bool correct) =>
            Set(new MinigameEMailData.Option { correct = correct }, ("text", Term(text, text)));

        /// <summary>
        /// Builds a line with a TMP_Dropdown child whose value changes are forwarded to the
        /// EMailDropdown; the added Image gives the dropdown an image whose colour the tests read.
        /// With a null parent the line is a prefab for the game to clone.
        /// </summary>
        internal static EMailDropdown Dropdown(string name, UnityEngine.Object parent)
        {
            var line = parent == null ? Prefab(name) : Ui(name, parent);
            var dropdown = Ui<TMP_Dropdown>("Dropdown", line);
            dropdown.gameObject.AddComponent<Image>();
            var email = line.AddComponent<EMailDropdown>();
            dropdown.onValueChanged.AddListener(email.OnIndexChanged);
            return Set(email, ("dropdown", dropdown), ("dropdownText", Ui<TextMeshProUGUI>("Text", line)), ("xIcon", Ui<Image>("X", line)));
        }

        internal static TMP_Dropdown Box(EMailDropdown line) => line.transform.Find("Dropdown").GetComponent<TMP_Dropdown>();

        [Fact]
        public void SubmitValidatesEachLineAndRetryUnlocksThemUntilAllAreRight()
        {
            var data = Host.Asset<MinigameEMailData>("mail", ("subjectLine", Line("Subject")), ("senderLine", Line("Sender")),
                ("lines", new[] { Line("Greeting"), Line("Link") }));
            MinigameEMail game = null;
            Host.Build(() =>
            {
                var root = Ui("EMail");
                game = root.AddComponent<MinigameEMail>();
                Panels(root);
                var lines = Ui("Lines", root);
                // An object already in the container; the later count of two, with two lines
                // added, shows it is gone.
                Ui("Placeholder", lines);
                Ui<Button>("Submit", root).onClick.AddListener(game.Submit);
                Set(game, ("data", data), ("emailDropdownPrefab", Dropdown("Line", null)), ("lineSubject", Dropdown("Subject", root)),
                    ("lineSender", Dropdown("Sender", root)), ("lineContainer", lines));
            });
            Host.Tick();
            var lines = game.transform.Find("Lines").GetComponentsInChildren<EMailDropdown>();
            Assert.Equal(new[] { "Greeting", "Link" }, lines.Select(l => l.transform.Find("Text").GetComponent<TMP_Text>().text));
            Assert.Equal(2, game.transform.Find("Lines").childCount);
            // Order is subject, sender, then the body lines, so index 0 is the subject and index 3
            // the Link line.
            var boxes = new[] { game.transform.Find("Subject"), game.transform.Find("Sender") }.Select(t => Box(t.GetComponent<EMailDropdown>()))
                .Concat(lines.Select(Box)).ToList();
            Assert.Equal(new[] { "fine", "Link is odd" }, boxes[3].options.Select(o => o.text));

            // Every box but the subject gets the right option, leaving exactly one wrong line.
            foreach (var box in boxes.Skip(1))
                box.value = 1;
            Click(game.transform.Find("Submit"));
            Assert.Equal(Color.red, boxes[0].image.color);
            Assert.Equal(Color.green, boxes[1].image.color);
            Assert.All(boxes, b => Assert.False(b.interactable));
            Host.Run(2);
            Assert.Equal("lost", EndText(game));
            CloseEnd(game);
            Assert.Null(EndText(game));
            Assert.All(boxes, b => Assert.True(b.interactable));

            boxes[0].value = 1;
            Click(game.transform.Find("Submit"));
            // Splitting the wait shows the won panel is not up at 1.9 seconds and appears at 2.0.
            Host.Run(1.9f);
            Assert.Null(EndText(game));
            Host.Run(0.1f);
            Assert.Equal("won", EndText(game));
            Assert.True(SaveGame.HasUnlockedMinigame(MinigameEMail.ID));
        }
    }
}
