/*
 * Plays the fake news minigame with two images, a true Moon and a fake Shark, each carrying two
 * hotspots. Each image first shows its question; after Ok the player taps hotspots and drags the
 * image sideways. Only once every hotspot was tapped does a drag onto the True zone at x 1000 or
 * the Fake zone at x 0 count as a decision. A right decision fills the progress bar by half, shows
 * a feedback zone, removes the image and then shows its explanation. A wrong one shows the
 * wrong-decision text and puts the image back to be judged again.
 */
using System.Collections.Generic;
using Talrafen.Minigame;
using Talrafen.Savegame;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class MiniAFakeNewsTests : MiniATest
    {
        /// <summary>
        /// Builds an image prefab 200 by 200 at local (500, 500) with a container of two hotspots;
        /// the first is set as the highlight hotspot, whose hint reopens after a wrong decision.
        /// correctAnswer true means the image belongs on the True zone.
        /// </summary>
        private static GameObject Image(string name, bool truth)
        {
            var data = Host.Asset<MinigameFakeNewsData>(name, ("question", Term(name + "Q", name + "?")),
                ("explanation", Term(name + "E", name + " explained")), ("correctAnswer", truth));
            var image = Prefab(name, 200, 200);
            image.transform.localPosition = new Vector3(500, 500, 0);
            var spots = Ui("Hotspots", image);
            var first = Spot("Spot0", spots);
            Spot("Spot1", spots);
            Set(image.AddComponent<MinigameFakeImage>(), ("_data", data), ("_hotspotsContainer", spots), ("_highlightHotspot", first));
            image.AddComponent<FakeNewsDragPanel>();
            return image;
        }

        private static FakeImageHotspot Spot(string name, GameObject parent)
        {
            var spot = Ui(name, parent, typeof(Image), typeof(FakeNewsHotspotPulse));
            // Hotspots show yellow until tapped; a tapped spot turns white and opens its hint box.
            return Set(spot.AddComponent<FakeImageHotspot>(), ("_hintBox", Ui("Hint", spot)), ("_unclickedColor", Color.yellow));
        }

        private static MinigameFakeNewsTextDialog Dialog(string name, GameObject root)
        {
            var dialog = Ui<MinigameFakeNewsTextDialog>(name, root);
            Ui<Button>("Ok", dialog).onClick.AddListener(dialog.OnPressedButton);
            // Dialogs start hidden, so Shown returns null for them until the game opens one.
            dialog.gameObject.SetActive(false);
            return Set(dialog, ("textField", Ui<TextMeshProUGUI>("Text", dialog)));
        }

        private static RectTransform Zone(string name, GameObject root, float x)
        {
            var zone = (RectTransform)Ui(name, root).transform;
            zone.sizeDelta = new Vector2(200, 200);
            zone.localPosition = new Vector3(x, 500, 0);
            return zone;
        }

        /// <summary>
        /// Moves the panel by dx along x from its current world position, with begin, drag and end
        /// events sent at the moved pointer spot.
        /// </summary>
        private static void Drag(Component panel, float dx)
        {
            var from = (Vector2)panel.transform.position;
            ExecuteEvents.Execute(panel.gameObject, Pointer(from), ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(panel.gameObject, Pointer(from + new Vector2(dx, 0)), ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(panel.gameObject, Pointer(from + new Vector2(dx, 0)), ExecuteEvents.endDragHandler);
        }

        private static void TapAll(MinigameFakeImage image)
        {
            foreach (var spot in image.GetComponentsInChildren<FakeImageHotspot>())
                ExecuteEvents.Execute(spot.gameObject, Pointer(spot.transform.position), ExecuteEvents.pointerDownHandler);
            Host.Tick();
        }

        [Fact]
        public void ImagesAreJudgedByDraggingThemOntoAZoneOnceAllHotspotsWereTapped()
        {
            MinigameFakeNews game = null;
            Host.Build(() =>
            {
                var root = Ui("FakeNews");
                game = root.AddComponent<MinigameFakeNews>();
                Panels(root);
                Ui("FakeImagesContainer", Ui("Game Area", Ui("Panel", Ui("ContainerGame", root))));
                var bar = Ui<LinearProgressBar>("Progress", root);
                // The four feedback zones are checked only by their active state after each
                // decision.
                Set(game, ("_progressBar", Set(bar, ("_fillUpImage", Ui<Image>("Fill", bar)))), ("_arrowsContainer", Ui("Arrows", root)),
                    ("_correctZone", Zone("True", root, 1000)), ("_wrongZone", Zone("Fake", root, 0)), ("_wrongDecisionText", Term("FakeWrong", "Look closer")),
                    ("correctZoneFeedbackCorrect", Zone("TrueRight", root, 0)), ("correctZoneFeedbackWrong", Zone("TrueWrong", root, 0)),
                    ("wrongZoneFeedbackCorrect", Zone("FakeRight", root, 0)), ("wrongZoneFeedbackWrong", Zone("FakeWrong", root, 0)),
                    ("_questionDialog", Dialog("Question", root)), ("_explanationDialog", Dialog("Explanation", root)),
                    ("_fakeImagesPrefabs", new List<GameObject> { Image("Moon", true), Image("Shark", false) }));
            });
            Host.Tick();
            Transform Find(string path) => game.transform.Find(path);
            string Shown(string dialog) => Find(dialog).gameObject.activeSelf ? Find(dialog + "/Text").GetComponent<TMP_Text>().text : null;
            float Fill() => Find("Progress/Fill").GetComponent<Image>().fillAmount;
            MinigameFakeImage Current() => game.GetComponentInChildren<MinigameFakeImage>();

            var moon = Current();
            Assert.Equal("Moon?", Shown("Question"));
            // Hotspots stay hidden while the question is open.
            Assert.False(moon.transform.Find("Hotspots").gameObject.activeSelf);
            Click(Find("Question/Ok"));
            Assert.True(Find("Arrows").gameObject.activeSelf);
            // Before any hotspot is tapped, a 500 drag moves the image to x 500 without a decision
            // being made.
            Drag(moon, 500);
            Assert.Equal(500, moon.transform.position.x);
            var spot = moon.transform.Find("Hotspots/Spot1");
            ExecuteEvents.Execute(spot.gameObject, Pointer(spot.position), ExecuteEvents.pointerDownHandler);
            Assert.True(spot.Find("Hint").gameObject.activeSelf);
            // Tapping Spot1 turns it white and opens its hint, while Spot0 stays yellow until it
            // is tapped.
            Assert.Equal(Color.white, spot.GetComponent<Image>().color);
            Assert.Equal(Color.yellow, moon.transform.Find("Hotspots/Spot0").GetComponent<Image>().color);
            TapAll(moon);
            Assert.False(moon.transform.Find("Hotspots/Spot0/Hint").gameObject.activeSelf);

            // A 200 drag leaves the image short of the True zone, and within 0.3 seconds it is
            // back at x 500 with its hotspots shown.
            Drag(moon, 200);
            Host.Run(0.3f);
            Assert.Equal(500, moon.transform.position.x, 2);
            Assert.True(moon.transform.Find("Hotspots").gameObject.activeSelf);
            // A 500 drag brings it to the True zone; Moon is true, so the decision is right and
            // the bar is at 1 of 2.
            Drag(moon, 500);
            Assert.Equal(0.5f, Fill());
            Assert.True(Find("TrueRight").gameObject.activeSelf);
            Host.Run(1);
            // Unity's overloaded bool is false once the image object is destroyed, one second
            // after the decision.
            Assert.False(moon);
            Assert.Equal("Moon explained", Shown("Explanation"));
            Host.Run(1);
            // The feedback zone is hidden again two seconds after the decision.
            Assert.False(Find("TrueRight").gameObject.activeSelf);
            Click(Find("Explanation/Ok"));

            var shark = Current();
            Assert.Equal("Shark?", Shown("Question"));
            Click(Find("Question/Ok"));
            TapAll(shark);
            Drag(shark, 500);
            // Shark is fake, so the True zone is wrong: the wrong feedback shows and the bar stays
            // at half.
            Assert.True(Find("TrueWrong").gameObject.activeSelf);
            Assert.Equal(0.5f, Fill());
            Host.Run(1);
            Assert.Equal("Look closer", Shown("Explanation"));
            // While the wrong-decision text is open the image sits back at x 500 and ignores
            // drags.
            Assert.Equal(500, shark.transform.position.x, 2);
            Drag(shark, -500);
            Assert.Equal(500, shark.transform.position.x, 2);
            Click(Find("Explanation/Ok"));
            // Closing the wrong-decision text reopens the hint of the first hotspot, the one set
            // as highlight.
            Assert.True(shark.transform.Find("Hotspots/Spot0/Hint").gameObject.activeSelf);

            // Judging again on the Fake zone at x 0 is now right and fills the bar.
            Drag(shark, -500);
            Assert.Equal(1f, Fill());
            Assert.True(Find("FakeRight").gameObject.activeSelf);
            Host.Run(1);
            Assert.Equal("Shark explained", Shown("Explanation"));
            Click(Find("Explanation/Ok"));
            Assert.Equal("won", EndText(game));
            Assert.True(SaveGame.HasUnlockedMinigame(MinigameFakeNews.ID));
        }
    }
}
