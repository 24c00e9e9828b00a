using System.Collections.Generic;
using Talrafen.Minigame;
using Talrafen.Savegame;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniACopyrightTests : MiniATest
    {
        /// <summary>
        /// Builds a case whose title and answer terms use the title as key; the answer text is the
        /// title plus " because", which the right-answer reaction is checked against.
        /// </summary>
        private static MinigameCopyrightData.Case Case(string title, bool allowed) =>
            Set(new MinigameCopyrightData.Case { isUploadAllowed = allowed }, ("title", Term(title, title)), ("answer", Term(title + "Why", title + " because")));

        [Fact]
        public void WrongCasesComeBackUntilAllAreRight()
        {
            var data = Host.Asset<MinigameCopyrightData>("cases", ("cases", new[] { Case("Own photo", true), Case("Film still", false) }),
                ("wrongAnswerReaction", Term("Wrong", "Think again")));
            MinigameCopyright game = null;
            var progress = new List<float>();
            Host.Build(() =>
            {
                var root = Ui("Copyright");
                game = root.AddComponent<MinigameCopyright>();
                Panels(root);
                var reaction = Ui("Reaction", root);
                Ui<Button>("Ok", reaction).onClick.AddListener(game.ReactionConfirmed);
                reaction.SetActive(false);
                var rounds = Ui<RoundsPanelHandler>("Rounds", root);
                var icon = Prefab("Icon");
                icon.AddComponent<Image>();
                Set(rounds, ("roundsIconPrefab", icon), ("roundsPanel", rounds.gameObject));
                var upload = Ui("Upload", root, typeof(Image), typeof(UploadButton));
                var keep = Ui("Keep", root, typeof(Image), typeof(UploadButton));
                upload.GetComponent<Button>().onClick.AddListener(() => game.EvaluateAnswer(true));
                keep.GetComponent<Button>().onClick.AddListener(() => game.EvaluateAnswer(false));
                Set(game, ("copyrightData", data), ("reactionDialog", reaction), ("reactionText", Ui<TextMeshProUGUI>("Text", reaction)),
                    ("roundsPanelHandler", rounds), ("photo", Ui<Image>("Photo", root)), ("photoTitle", Ui<TextMeshProUGUI>("Title", root)),
                    ("photoDescription", Ui<TextMeshProUGUI>("Description", root)), ("btnUpload", upload.GetComponent<UploadButton>()),
                    ("btnDontUpload", keep.GetComponent<UploadButton>()), ("ProgressUpdated", new UnityEngine.Events.UnityEvent<float>()));
            });
            // Listening starts after the build but before the first tick, so reports made during
            // that tick are recorded too.
            game.ProgressUpdated.AddListener(progress.Add);
            Host.Tick();
            Transform Find(string path) => game.transform.Find(path);
            // Only the "Own photo" case allows upload, so Choice(true) is Upload while that title
            // shows and Keep otherwise; the mapping is read from the current title on each call.
            bool Allowed() => Find("Title").GetComponent<TMP_Text>().text == "Own photo";
            Button Choice(bool right) => Find(Allowed() == right ? "Upload" : "Keep").GetComponent<Button>();

            var first = Find("Title").GetComponent<TMP_Text>().text;
            var wrong = Choice(false);
            Click(wrong);
            // The right choice is clicked straight after the wrong one; the asserts below show it
            // had no effect, since its button stays white and the reaction still holds the
            // wrong-answer text.
            Click(Choice(true));
            Assert.Equal(Color.red, wrong.image.color);
            Assert.Equal(Color.white, Choice(true).image.color);
            Assert.Equal(Color.red, Find("Rounds").GetChild(0).GetComponent<Image>().color);
            Assert.Equal("Think again", Find("Reaction/Text").GetComponent<TMP_Text>().text);
            Assert.False(Find("Reaction").gameObject.activeSelf);
            // The reaction dialog is still hidden here, so game time is advanced before its Ok
            // button is pressed.
            Host.Run(1.5f);
            Click(Find("Reaction/Ok"));
            Assert.NotEqual(first, Find("Title").GetComponent<TMP_Text>().text);
            // Moving on to the next case resets the wrongly clicked button to white.
            Assert.Equal(Color.white, wrong.image.color);

            var second = Find("Title").GetComponent<TMP_Text>().text;
            Click(Choice(true));
            Assert.Equal(Color.green, Choice(true).image.color);
            Assert.Equal(second + " because", Find("Reaction/Text").GetComponent<TMP_Text>().text);
            Host.Run(1.5f);
            Click(Find("Reaction/Ok"));
            // Once the second case is solved, the wrongly answered first case returns.
            Assert.Equal(first, Find("Title").GetComponent<TMP_Text>().text);

            Click(Choice(true));
            Host.Run(1.5f);
            Click(Find("Reaction/Ok"));
            // Progress counts solved cases out of two: the recorded 0 comes before any right
            // answer, and 0.5 and 1 follow the two right answers.
            Assert.Equal(new[] { 0f, 0.5f, 1f }, progress);
            Assert.Equal("won", EndText(game));
            Assert.True(SaveGame.HasUnlockedMinigame(MinigameCopyright.ID));
        }
    }
}
