/*
 * Tests several small UI widgets, each built alone through Host.Build with serialized fields set
 * by name: a photo flash fading and closing, website pages cycling with wrap-around, a custom
 * dialog stepping through messages and raising its done event, the end-of-minigame text and win
 * ambiance, and a grid that picks its column count. Each test drives public methods or waits, then
 * checks the visible state.
 */
using System.Collections.Generic;
using Talrafen.Minigame;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniBWidgetTests : MiniBTest
    {
        [Fact]
        public void PhotoFlashFlashesThenCloses()
        {
            PhotoFlash flash = null;
            Image image = null;
            bool closed = false;
            // The flash image is a child of the flash object and referenced through _flash.
            Host.Build(() => Host.Set(flash = Ui<PhotoFlash>("Flash"), "_flash", image = Ui<Image>("Image", flash)));
            flash.SetCloseCallback(() => closed = true);
            // At 1.1 s the flash is still mostly opaque (alpha above 0.8) and not closed. By 2.1 s
            // it is fully transparent and the close callback has run.
            Host.Run(1.1f);
            Assert.True(image.color.a > 0.8f && !closed);
            Host.Run(1f);
            Assert.True(closed && image.color.a == 0);
        }

        [Fact]
        public void WebsitePagesGoNextAndPreviousWithWrap()
        {
            var pages = new GameObject[3];
            SicherImNetzWebsite website = null;
            Host.Build(() =>
            {
                website = Ui<SicherImNetzWebsite>("Site");
                for (int i = 0; i < 3; i++)
                    pages[i] = Ui("Page", website);
                Host.Set(website, "pages", pages);
            });
            // Index of the first active page, or -1 if none is active.
            int Shown() => System.Array.FindIndex(pages, p => p.activeSelf);
            Assert.Equal(0, Shown());
            // Previous from page 0 wraps to page 2, and Next from page 2 wraps back to 0.
            website.Previous();
            Assert.Equal(2, Shown());
            website.Next();
            Assert.Equal(0, Shown());
            website.Next();
            Assert.Equal(1, Shown());
        }

        /// <summary>
        /// Counts DialogDone invocations during the dialog test.
        /// </summary>
        private int _done;

        private CustomDialog Dialog(params CustomDialogData[] data)
        {
            var done = new UnityEvent();
            done.AddListener(() => _done++);
            CustomDialog dialog = null;
            // autoStart makes the dialog show its first message without any call. The actor
            // parent, audio source, name and message fields, and image are all children or
            // components of the dialog itself.
            Host.Build(() => Set(dialog = Ui<CustomDialog>("Dialog"), ("autoStart", true), ("dialogData", new List<CustomDialogData>(data)), ("DialogDone", done),
                ("actorTransform", Ui("Actor", dialog).transform), ("voiceOverAudioSource", dialog.gameObject.AddComponent<AudioSource>()), ("actorNameTextField", Ui<TextMeshProUGUI>("Name", dialog)),
                ("dialogMessageTextField", Ui<TextMeshProUGUI>("Message", dialog)), ("actorImage", Ui<Image>("Image", dialog))));
            return dialog;
        }

        private static CustomDialogData Message(string actor, string text)
        {
            // Each message gets its own character asset; the prefab carries the actor name, so its
            // spawned copy is named like "Webby(Clone)".
            var character = Host.Asset<CustomDialogCharacterData>(actor, ("actorName", Term(actor)),
                ("actor3DPrefab", Host.Prefab(actor)), ("actorSprite", NewSprite()));
            return Host.Asset<CustomDialogData>(text, ("tutorialCharacter", character), ("text", Term(text)));
        }

        [Fact]
        public void CustomDialogShowsMessagesInOrderThenRaisesDone()
        {
            // Only Hello has a voice-over clip registered, so audio plays on the first message and
            // is stopped on the second.
            Host.Resource("VoiceOver/Webby/Test/Hello", Clip());
            var hello = Message("Webby", "Hello");
            var dialog = Dialog(hello, Message("Goldi", "Bye"));
            var actor = dialog.transform.Find("Actor");
            string Text(string field) => dialog.transform.Find(field).GetComponent<TMP_Text>().text;
            Assert.Equal(("Webby", "Hello"), (Text("Name"), Text("Message")));
            Assert.Same(hello.ActorSprite, dialog.transform.Find("Image").GetComponent<Image>().sprite);
            Assert.Equal("Webby(Clone)", actor.GetChild(0).name);
            Assert.True(dialog.GetComponent<AudioSource>().isPlaying);

            dialog.OnDialogClick();
            Host.Tick();
            Assert.Equal(("Goldi", "Bye"), (Text("Name"), Text("Message")));
            Assert.False(dialog.GetComponent<AudioSource>().isPlaying);
            // The previous actor model is removed, leaving exactly one child under Actor.
            Assert.Equal(1, actor.childCount);
            Assert.Equal("Goldi(Clone)", actor.GetChild(0).name);
            Assert.Equal(0, _done);

            // Clicking on the last message raises DialogDone once and deactivates the dialog;
            // reactivating it starts again from the first message.
            dialog.OnDialogClick();
            Assert.Equal(1, _done);
            Assert.False(dialog.gameObject.activeSelf);
            dialog.gameObject.SetActive(true);
            Assert.Equal(("Webby", "Hello"), (Text("Name"), Text("Message")));
        }

        /// <summary>
        /// With a title source the subtitle names its text ("Quiz"); without one it falls back to
        /// "Minigame".
        /// </summary>
        [Theory]
        [InlineData(true, "You have completed Quiz!")]
        [InlineData(false, "You have completed Minigame!")]
        public void EndScreenNamesTheMinigameAndPlaysTheWinAmbiance(bool withTitle, string expected)
        {
            var clip = Clip();
            EndMinigameUI end = null;
            Host.Build(() =>
            {
                end = Ui<EndMinigameUI>("End");
                Ui<TextMeshProUGUI>("Title", end).text = "Quiz";
                Set(end, ("titleTextSource", withTitle ? end.GetComponentInChildren<TMP_Text>() : null),
                    ("subtitle", Ui<TextMeshProUGUI>("Subtitle", end)), ("winAmbianceSound", clip));
            });
            Assert.Equal(expected, end.transform.Find("Subtitle").GetComponent<TMP_Text>().text);
            // The win ambiance must be playing on one of the AudioSources of the object named
            // SoundPlayer.
            Assert.Contains(GameObject.Find("SoundPlayer").GetComponents<AudioSource>(), s => s.clip == clip && s.isPlaying);
        }

        /// <summary>
        /// With 100-wide cells, 10 spacing and candidates 4, 3, 2, the needed widths are 430, 320
        /// and 210. Width 330 fits 3 columns. Width 100 fits none of them and ends up with 2.
        /// </summary>
        [Theory]
        [InlineData(330, 3)]
        [InlineData(100, 2)]
        public void GridTakesTheWidestColumnCountThatFits(float width, int columns)
        {
            GridLayoutGroup grid = null;
            Host.Build(() =>
            {
                grid = Sized(Ui("Grid", null, typeof(GridLayoutGroup)), width, 100).GetComponent<GridLayoutGroup>();
                grid.spacing = new Vector2(10, 10);
                grid.cellSize = new Vector2(100, 100);
                Host.Set(grid.gameObject.AddComponent<UIDynamicGridCellScaling>(), "_validColumns", new[] { 4, 3, 2 });
            });
            // The component switches the grid to a fixed column count and writes the chosen number
            // into constraintCount.
            Assert.Equal(GridLayoutGroup.Constraint.FixedColumnCount, grid.constraint);
            Assert.Equal(columns, grid.constraintCount);
        }
    }
}
