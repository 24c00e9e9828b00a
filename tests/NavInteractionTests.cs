/*
 * Drives each hotspot handler end to end. A two-hotspot level is built, the neighbour is clicked,
 * time is advanced with Tick or Run, and the tests check where the player and camera end up and
 * whether input is free again. The handlers covered are pickup, move, scene change, show UI, view
 * and dialog, plus a click gate and the icon chosen by a click-point type. Back holds the shared
 * end state that most of these tests finish in.
 */
using System;
using Talrafen.Dialogue;
using Talrafen.GameState;
using Talrafen.Interactions;
using Talrafen.Inventory;
using Talrafen.Navigation;
using Talrafen.SceneManagement;
using Talrafen.WorldManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talrafen.Tests
{
    public class NavInteractionTests : NavTest
    {
        private Hotspot _home, _spot;

        // The player stands at the move hotspot 'home'; 'spot' is its neighbour 10 m ahead, with the given handler.
        private void Around(Type handler, Action<Hotspot> setUp = null, bool global = false) => Level(() =>
        {
            // The global flag adds a level-load dialogue on its own object; its Talk step stays
            // open until a test ends it.
            if (global)
                Tree<OnLevelLoadController>(new GameObject("Logic"), new Talk());
            _home = Spot("Home", Vector3.zero, "home", null, typeof(InteractionEventMove));
            _spot = Spot("Spot", new Vector3(0, 0, 10), null, null, handler);
            Link(_home, _spot);
            Link(_spot, _home);
            setUp?.Invoke(_spot);
            return _home;
        });

        private static ModalCanvas Canvas() => Ui("Canvas").AddComponent<ModalCanvas>();

        /// <summary>
        /// Builds a pickup level, clicks the neighbour once and returns the item's model. A test
        /// can then check whether the model was destroyed, since a destroyed Unity object converts
        /// to false.
        /// </summary>
        private GameObject Pickup(GameStateItem item)
        {
            var model = new GameObject("Model");
            Around(typeof(InteractionEventPickup), s => With(s.GetComponent<InteractionEventPickup>(), ("_item", item), ("_itemRepresentation", model)));
            Host.Tick();
            Click(_spot);
            Host.Tick();
            return model;
        }

        private void Back()
        {
            // Shared end state: the player is back on home at the origin and input is free. The
            // neighbour's click area must be active for every handler except pickup, whose area
            // must be off.
            Assert.Equal(Vector3.zero, Walker.transform.position);
            Assert.Same(_home, HotspotManager.CurrentHotspot);
            Assert.Equal(!_spot.GetComponent<InteractionEventPickup>(), Clickable(_spot));
            Assert.True(Free);
        }

        [Fact]
        public void PickupAcquiresItemShowsItAndContinueTeleportsBack()
        {
            var item = Asset<GameStateItem>("key");
            Host.Set(item, "itemName", "General/Yes");
            var screen = Ui("UiNewItem");
            var button = Ui("Continue", screen.transform).AddComponent<Button>();
            With(screen.AddComponent<UiNewItem>(), ("_image", Ui("Image", screen.transform).AddComponent<Image>()),
                ("_name", Ui("Name", screen.transform).AddComponent<TextMeshProUGUI>()), ("_continueButton", button));
            screen.AddComponent<ModalCanvas>();
            // Registers the screen as resource UiNewItem; the copy the pickup shows is then found
            // as "UiNewItem(Clone)", with the name "General/Yes" displayed as "Yes".
            Host.Resource("UiNewItem", screen);
            var model = Pickup(item);
            Assert.Equal(1, GameState.GameState.Get(item));
            var shown = GameObject.Find("UiNewItem(Clone)");
            Assert.Equal("Yes", shown.GetComponentInChildren<TMP_Text>().text);
            Assert.False(Free);

            // Continue closes the screen and destroys the model. After ShowAll, a second click
            // brings the player home and the item count stays at one.
            shown.GetComponentInChildren<Button>().onClick.Invoke();
            Host.Tick();
            Assert.Null(GameObject.Find("UiNewItem(Clone)"));
            Assert.False(model);
            HotspotManager.ShowAll();
            Click(_spot);
            Host.Tick();
            Back();
            Assert.Equal(1, GameState.GameState.Get(item));
        }

        [Fact]
        public void PickupOfOwnedItemIsGoneAtStartWithoutScreen()
        {
            var item = Asset<GameStateItem>("key");
            // With the item already owned, the model is gone by the time Pickup returns and the
            // player has not left home.
            GameStateItem.Acquire(item);
            Assert.False(Pickup(item));
            Back();
        }

        [Fact]
        public void MoveRunsLevelLogicFirstThenClearsHistoryAndSaves()
        {
            // While the level-load Talk is open, input is free and nothing is saved under
            // SAVEGAME_ep. Ending the Talk writes the save and clears the history, so the entry
            // pushed here is gone and PopHistory throws InvalidOperationException.
            Around(typeof(InteractionEventMove), global: true);
            Host.Tick();
            HotspotManager.PushHistory(_spot);
            Assert.False(PlayerPrefs.HasKey("SAVEGAME_ep"));
            Assert.True(Free);
            Talk.Current.End(true);
            Assert.True(PlayerPrefs.HasKey("SAVEGAME_ep"));
            Assert.Throws<InvalidOperationException>(() => HotspotManager.PopHistory());
        }

        [Fact]
        public void SceneChangeSetsEntryHotspotLoadsEpisodeSceneAndPlaysSound()
        {
            var clip = AudioClip.Create("door", 44100, 1, 44100, false);
            Hotspot entry = null;
            // The registered scene ep_Town holds Start and Gate. The scene name Town is expected
            // to load as ep_Town under episode ep, and the player must arrive at Gate, the hotspot
            // with id gate.
            Host.Scene("ep_Town", () => Scene(() => { Spot("Start", Vector3.one); return entry = Spot("Gate", new Vector3(5, 0, 5), "gate"); }));
            Around(typeof(InteractionEventSceneChange), s => With(s.GetComponent<InteractionEventSceneChange>(),
                ("_scene", Host.Asset<SceneIndex>("town", ("_sceneName", "Town"))), ("_hotspotId", Id("gate")), ("_clip", clip)));
            Host.Tick();
            Click(_spot);
            // The scene is checked after 5.1 s, but the player's hotspot and position only after
            // one more Tick.
            Host.Run(5.1f);
            Assert.Equal("ep_Town", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(GameObject.Find("SoundPlayer").GetComponent<AudioSource>().isPlaying);
            Host.Tick();
            Assert.Same(entry, HotspotManager.CurrentHotspot);
            Assert.Equal(entry.Position, Walker.transform.position);
        }

        [Fact]
        public void ShowUiShowsCanvasAndClosingTeleportsBack()
        {
            Around(typeof(InteractionEventShowUI), s => Host.Set(s.GetComponent<InteractionEventShowUI>(), "_canvasToShow", Canvas()));
            Host.Tick();
            Click(_spot);
            Host.Tick();
            // The player is still at home while the canvas is open.
            Assert.Equal(Vector3.zero, Walker.transform.position);
            var shown = GameObject.Find("Canvas(Clone)").GetComponent<ModalCanvas>();
            Assert.False(Free);
            shown.Close();
            Host.Tick();
            Assert.Null(GameObject.Find("Canvas(Clone)"));
            Back();
        }

        [Fact]
        public void ViewShowsCanvasAndClosingWalksBackFacingTheView()
        {
            Around(typeof(InteractionEventView), s => Host.Set(s.GetComponent<InteractionEventView>(), "_canvasToShow", Canvas()));
            Host.Tick();
            Click(_spot);
            // After the click and 5.1 s the canvas is up. 2.5 s after closing it, the camera faces
            // almost exactly +z, the direction of the viewed spot from home, and 3 s more bring
            // the end state of Back.
            Host.Run(5.1f);
            var shown = GameObject.Find("Canvas(Clone)").GetComponent<ModalCanvas>();
            Assert.False(Free);
            shown.Close();
            Host.Run(2.5f);
            Assert.Null(GameObject.Find("Canvas(Clone)"));
            Assert.True(Cam.transform.forward.z > 0.99f);
            Host.Run(3f);
            Back();
        }

        [Fact]
        public void DialogRunsTreeThenTeleportsBack()
        {
            Around(typeof(InteractionEventDialog), s => Tree<TreeController>(s.gameObject, new Talk()));
            Host.Tick();
            Click(_spot);
            Host.Tick();
            Assert.False(Free);
            Talk.Current.End(true);
            Host.Tick();
            Back();
        }

        [Fact]
        public void OnClickHandlerGatesClickBehindItsTree()
        {
            // The click is gated by an OnClickHandler whose tree holds one Talk. Ending the Talk
            // with false keeps the player at home; ending it with true lets the move to the spot
            // go ahead.
            Around(typeof(InteractionEventMove), s => With(s.gameObject.AddComponent<OnClickHandler>(), ("_controller", Tree<OnClickController>(s.gameObject, new Talk()))));
            Host.Tick();
            Click(_spot);
            Talk.Current.End(false);
            Host.Run(5.1f);
            Assert.Same(_home, HotspotManager.CurrentHotspot);
            Click(_spot);
            Talk.Current.End(true);
            Host.Run(5.1f);
            Assert.Same(_spot, HotspotManager.CurrentHotspot);
        }

        [Fact]
        public void ClickPointTypeGivesItsIcon()
        {
            var viewIcon = Ui("ViewIcon").AddComponent<UiRepresentation>();
            var types = Host.Asset<InteractionTypes>("types");
            // Points the VIEW entry of the types asset at its own icon prefab, so the spawned
            // clone's name shows which prefab was used.
            Host.Get<InteractionTypes.Element[]>(types, "_clickPointPrefabs")[(int)InteractionTypes.Types.VIEW].uiRepresentation = viewIcon;
            Around(typeof(InteractionEventMove), s => With(s.transform.Find("ClickPoint").gameObject.AddComponent<InteractionClickPointType>(),
                ("type", InteractionTypes.Types.VIEW), ("_interactionTypes", types)));
            Host.Tick();
            var icon = Host.Get<UiRepresentation>(_spot.transform.Find("ClickPoint/Icon").GetComponent<UiRepresentationSpawner>(), "_uiRepresentation");
            Assert.Equal("ViewIcon(Clone)", icon.name);
            Assert.True(icon.gameObject.activeSelf);
        }
    }
}
