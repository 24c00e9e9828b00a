// The start: plays the engine's part for a short walk through the game. It builds in code what the scenes,
// prefabs and resources would hold, with the game's own components and their serialized fields, feeds the
// player's clicks through the event system and prints one line a step with what the game shows or holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BezierSolution;
using I2.Loc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Interactions;
using Talrafen.Inventory;
using Talrafen.Navigation;
using Talrafen.SceneManagement;
using Talrafen.State;
using Talrafen.UI;
using Talrafen.WorldManagement;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Each run starts as a fresh install: PlayerPrefs live in a file of their own.
var prefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
// With no PLAYERPREFS_FILE set, a new path is made and put into the environment, and the finally
// block deletes it; a path given from outside is used and left in place.
var ownPrefs = string.IsNullOrEmpty(prefsFile);
if (ownPrefs)
{
    // The GUID in N format is 32 hex digits without dashes, so each run gets its own file name.
    prefsFile = Path.Combine(Path.GetTempPath(), $"example-prefs-{Guid.NewGuid():N}.json");
    Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
}
// step counts passed checks; the catch reports step + 1, the one-based number of the check that
// was reached when the exception came.
var step = 0;
try
{
    // Walk throws at the first failed check, so reaching return 0 means every check held.
    Walk();
    return 0;
}
catch (Exception e)
{
    Console.WriteLine($"FAILED at step {step + 1}: {e.Message}");
    return 1;
}
finally
{
    if (ownPrefs)
        File.Delete(prefsFile);
}

void Walk()
{
    Host.Start();

    // Assets: hotspot ids, episodes, characters, the item and the quest, the game state database.
    HotspotID Id(string id) => Host.Asset<HotspotID>(id, ("id", id));
    var startId = Id("Start");
    var pierId = Id("Pier");
    var crateId = Id("Crate");
    // Both episodes start at the Start hotspot with one main quest; names are localization keys
    // such as Example/E1/Name.
    EpisodeDefinition Episode(string id, string scene) => Host.Asset<EpisodeDefinition>(id, ("id", id),
        ("episodeName", $"Example/{id}/Name"), ("startScene", Host.Asset<SceneIndex>(scene, ("_sceneName", scene))),
        ("startHotspotID", startId), ("numberOfMainQuests", 1));
    // E1 comes first, so Episodes[0] below, the chapter the walk plays, is E1.
    var episodes = Host.Asset<EpisodeCollection>("Episodes", ("Episodes", new[] { Episode("E1", "Harbour"), Episode("E2", "Lighthouse") }));
    GameStateCharacter Character(string id, GameStateCharacter.GenderType gender) => Host.Asset<GameStateCharacter>(id,
        ("id", id), ("_gender", gender), ("characterName", $"Example/{id}/Name"), ("info", $"Example/{id}/Info"));
    // Pick names each character's button after the asset, which the lookup Canvas/Character
    // Screen/Noah depends on.
    var characters = new[] { Character("Mia", GameStateCharacter.GenderType.FEMALE), Character("Noah", GameStateCharacter.GenderType.MALE) };
    var compass = Host.Asset<GameStateItem>("Compass", ("id", "Compass"), ("itemName", "Example/Compass/Name"));
    var quest = Host.Asset<GameStateQuest>("FindCompass", ("id", "FindCompass"), ("questName", "Example/FindCompass/Name"),
        ("kind", GameStateQuest.QuestKind.MAIN), ("requiredItem", compass));
    Host.Resource("GameStateDatabase", Host.Asset<GameStateDatabase>("GameStateDatabase", ("_items", new List<GameStateItem> { compass }),
        ("_quests", new List<GameStateQuest> { quest }), ("_characters", characters.ToList())));

    // Prefabs: the prompt, a chapter tile, the new-item canvas (a resource), the hotspot click point and its icon.
    var prompt = Host.Prefab("Prompt");
    // One prompt prefab serves both the chapter tiles and the level's exit button.
    var promptPrefab = Add<UIPrompt>(prompt, ("_text", Text("Text", prompt)), ("_yesButton", Btn("Yes", prompt)),
        ("_noButton", Btn("No", prompt)), ("_yesText", Text("Yes Text", prompt)), ("_noText", Text("No Text", prompt)));
    var tile = Host.Prefab("Chapter Button");
    var buttons = Go("Buttons", tile);
    var progress = Go("Progress", tile);
    var chapterButtonPrefab = Add<ChapterButton>(tile, ("buttons", buttons), ("playButton", Btn("Play", buttons)),
        ("restartButton", Btn("Restart", buttons)), ("image", Img("Image", tile)), ("chapterName", Text("Name", tile)),
        ("chapterProgress", Add<ChapterProgress>(progress, ("progressForeground", Img("Bar", progress)), ("progressText", Text("Text", progress)))),
        ("locked", Go("Locked", tile)), ("comingSoon", Go("Coming Soon", tile)), ("completed", Go("Completed", tile)), ("uiPromptPrefab", promptPrefab));
    // The listeners target the prefab's own ChapterButton by method name, as persistent listeners
    // stored in the prefab would.
    Host.Wire(Host.Get<Button>(chapterButtonPrefab, "playButton").onClick, chapterButtonPrefab, nameof(ChapterButton.PlayButtonPressed));
    Host.Wire(Host.Get<Button>(chapterButtonPrefab, "restartButton").onClick, chapterButtonPrefab, nameof(ChapterButton.RestartButtonPressed));
    var newItem = Host.Prefab("UiNewItem");
    // ModalCanvas and UiNewItem share the root object, and the canvas component is what gets
    // registered as the UiNewItem resource.
    var newItemCanvas = newItem.AddComponent<ModalCanvas>();
    Add<UiNewItem>(newItem, ("_image", Img("Image", newItem)), ("_name", Text("Name", newItem)), ("_continueButton", Btn("Continue", newItem)));
    Host.Resource("UiNewItem", newItemCanvas);
    var icon = Add<UiRepresentation>(Host.Prefab("Icon"));
    var point = Host.Prefab("Click Point");
    UiRepresentationSpawner Spawner(string name) => Add<UiRepresentationSpawner>(Go(name, point), ("_prefab", icon));
    // _clickArea is the object Tap clicks and Level reports as clickable while it is active.
    var clickPointPrefab = Add<HotspotClickPoint>(point, ("_icon", Spawner("Icon")), ("_label", Spawner("Label")),
        ("_border", Spawner("Border")), ("_clickArea", Go("Click Area", point)));

    // Scenes: the splash, the menu and the first episode's start scene, named as SaveGame.StartEpisode names it.
    Host.Scene("Splash", () =>
    {
        var splash = Go("Splash");
        // The 1.5 s duration is what Host.Run(1.5f) in the walk waits out before expecting the
        // menu.
        Add<SplashScreen>(splash, ("_duration", 1.5f), ("_logo", Img("Logo", splash)));
    });
    Host.Scene(SceneNames.Menu, () =>
    {
        // Click builds its pointer data from EventSystem.current, so each scene that is clicked in
        // needs an EventSystem.
        Go("EventSystem").AddComponent<EventSystem>();
        var canvas = Go("Canvas");
        var play = Btn("Play", canvas);
        var screen = Go("Character Screen", canvas);
        CharacterButton Pick(GameStateCharacter character)
        {
            var button = Btn(character.name, screen).gameObject;
            return Add<CharacterButton>(button, ("character", character), ("icon", Img("Icon", button)),
                ("selection", Img("Selection", button)), ("background", Img("Background", button)), ("model", Go("Model", button)));
        }
        var characterScreen = Add<CharacterScreen>(screen, ("_buttons", characters.Select(Pick).ToArray()),
            ("_startButton", Btn("Start", screen)), ("_name", Text("Name", screen)), ("_longInfo", Text("Info", screen)));
        var chapters = Go("Chapter Screen", canvas);
        var chapterScreen = Add<ChapterScreen>(chapters, ("_episodes", episodes), ("_chapterButtonPrefab", chapterButtonPrefab),
            ("_chapterButtonContainer", Go("Chapters", chapters).transform), ("_characterScreen", characterScreen));
        play.onClick.AddListener(chapterScreen.Show);
    });
    var e1 = episodes.Episodes[0];
    // The level scene must carry the name the game loads for E1: the episode id, an underscore and
    // the start scene's name.
    var level = $"{e1.Id}_{e1.StartScene.ToSceneName()}";
    // ids is never reset, so each build of the level scene keeps counting and no _instanceID is
    // given twice.
    var ids = 0;
    Host.Scene(level, () =>
    {
        Go("EventSystem").AddComponent<EventSystem>();
        Go("State Manager").AddComponent<StateManager>();
        var player = Go("Player");
        var movement = Add<PlayerMovement>(player, ("_speed", 3f));
        var camera = Go("Main Camera", player);
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        camera.AddComponent<Camera>();
        Add<MovementState>(Go("Movement State"), ("_playerMovement", movement), ("_cameraRotation", camera.AddComponent<CameraRotation>()));
        Go("Player Spawner").AddComponent<PlayerSpawner>();
        Go("Interactions").AddComponent<InteractionContainer>();
        Add<LevelInfo>(Go("Level Info"), ("_sceneName", (LocalizedString)"Example/Harbour/Name"));
        // Start is at the origin, Pier 6 units along z, and Crate at (-1.5, 0, 7), beside and just
        // past the pier.
        var start = Spot(startId, Vector3.zero);
        var pier = Spot(pierId, new Vector3(0, 0, 6));
        var crate = Spot(crateId, new Vector3(-1.5f, 0, 7));
        start.gameObject.AddComponent<InteractionEventMove>();
        pier.gameObject.AddComponent<InteractionEventMove>();
        // Its child Crate/Compass is the object the walk later expects to be gone.
        Add<InteractionEventPickup>(crate.gameObject, ("_item", compass), ("_itemRepresentation", Go("Compass", crate)));
        var path = Go("Path Start-Pier").AddComponent<BezierSpline>();
        // Point 0 stays at the origin and Point 1 sits at the pier, (0, 0, 6); control offsets of
        // +2 in x on both ends bend the curve toward +x, which is why the halfway check wants x
        // above 0.5.
        Host.Set(Go("Point 0", path).AddComponent<BezierPoint>(), "m_followingControlPointLocalPosition", new Vector3(2, 0, 2));
        var end = Go("Point 1", path);
        end.transform.localPosition = pier.transform.position;
        Host.Set(end.AddComponent<BezierPoint>(), "m_precedingControlPointLocalPosition", new Vector3(2, 0, -2));
        // Start and Pier reach each other along the same spline, walked inverted from the pier;
        // only the pier links to the crate, with no spline.
        Link(start, pier, path, false);
        Link(pier, start, path, true);
        Link(pier, crate, null, false);
        // The walk expects the player at this hotspot right after pressing Start.
        Add<DefaultHotspot>(Go("Default Hotspot"), ("hotspot", start));
        var exit = Add<ExitGameButton>(Go("Exit"), ("promptPrefab", promptPrefab));
        exit.gameObject.AddComponent<Button>().onClick.AddListener(exit.Do);
    });
    Hotspot Spot(HotspotID id, Vector3 position)
    {
        var spot = Go(id.name);
        spot.transform.position = position;
        var hotspot = spot.AddComponent<Hotspot>();
        Host.Set(spot.GetComponent<HotspotNeighbors>(), "_instanceID", ++ids);
        // Instantiate would name the copy "Click Point(Clone)"; the rename lets Area find it at
        // the path hotspot/Click Point.
        var clickPoint = Object.Instantiate(clickPointPrefab, spot.transform);
        clickPoint.name = "Click Point";
        // One click point prefab is given as both click point and proxy; the label is a key such
        // as Example/Pier/Label.
        Set(hotspot, ("_id", id), ("_groundParticles", Go("Particles", spot).AddComponent<ParticleSystem>()),
            ("_clickPointPrefab", clickPointPrefab), ("_proxyPrefab", clickPointPrefab), ("_clickPoint", clickPoint), ("_label", $"Example/{id.name}/Label"));
        return hotspot;
    }

    // The walk-through.
    var spots = new[] { startId.name, pierId.name, crateId.name };
    Host.Load("Splash");
    // One frame into the splash the logo's alpha must still be under 0.05.
    Host.Tick();
    var logo = Object.FindObjectOfType<SplashScreen>().GetComponentInChildren<Image>();
    Check(logo.color.a < 0.05f, $"splash: the logo fades in (alpha {logo.color.a:0.00})");
    // Run covers the splash's _duration; on the next frame the Menu must be active with the
    // chapter screen not yet open.
    Host.Run(1.5f);
    Host.Tick();
    Check(Scene() == "Menu" && !Object.FindObjectOfType<ChapterScreen>(), $"after the logo's fade ({Time.time:0.0} s): {Shows()}");
    Click(GameObject.Find("Canvas/Play"));
    Check(Object.FindObjectOfType<ChapterScreen>(), $"Play: {Shows()}; {Chapters()}");
    Click(Host.Get<Button>(Chapter1(), "playButton").gameObject);
    Check(Object.FindObjectOfType<CharacterScreen>(), $"chapter 1 Play: {Shows()}; selected {Selected()}");
    Click(GameObject.Find("Canvas/Character Screen/Noah"));
    Check(Selected().StartsWith("Noah"), $"click Noah: selected {Selected()}");
    Click(GameObject.Find("Canvas/Character Screen/Start"));
    Host.Tick();
    // Pressing Start must both load the level at Start and already have written Noah and the Start
    // hotspot into the E1 save.
    Check(Scene() == level && Here() == startId.name && Saved("Character") == "Noah" && Saved("Aux_hotspot") == startId.name, $"Start: {Level()}; {Saves()}");
    Tap(pierId.name);
    Host.Run(1f);
    // After 1 s at _speed 3 the player should be mid-curve: x above 0.5 from the bend, z between
    // 0.5 and 5.5, so at neither hotspot.
    var halfway = Player.Movement.GetPosition();
    Check(halfway.x > 0.5f && halfway.z > 0.5f && halfway.z < 5.5f, $"click {pierId.name}: walks along the path, at {Pos(halfway)} after 1 s");
    // Up to 600 frames are waited for arrival; if the player never gets there the next check
    // fails.
    for (var t = 0; t < 600 && Here() != pierId.name; t++)
        Host.Tick();
    Check(Here() == pierId.name && Saved("Aux_hotspot") == pierId.name, $"arrived: {Level()}; {Saves()}");
    Tap(crateId.name);
    var shown = Object.FindObjectOfType<UiNewItem>();
    // The new-item screen must appear within the tap's own frame, with the compass count at 1.
    Check(shown && GameState.Get(compass) == 1, $"click {crateId.name}: {Shows()}, item name \"{Host.Get<TextMeshProUGUI>(shown, "_name").text}\"; inventory [{Inventory()}]");
    Click(Host.Get<Button>(shown, "_continueButton").gameObject);
    Host.Tick();
    // Continue must close the screen, keep the player at the pier, remove Crate/Compass and write
    // the compass id into the save's Items.
    Check(!Object.FindObjectOfType<UiNewItem>() && Here() == pierId.name && !GameObject.Find("Crate/Compass") && Saved("Items").Contains(compass.ID),
        $"continue: {Level()}, the crate's compass gone; {Saves()}");
    Click(GameObject.Find("Exit"));
    var question = Object.FindObjectOfType<UIPrompt>();
    Check(question, $"exit: {Shows()} \"{Host.Get<TextMeshProUGUI>(question, "_text").text}\"");
    Click(Host.Get<Button>(question, "_yesButton").gameObject);
    Host.Tick();
    Check(Scene() == "Menu", $"{Host.Get<TextMeshProUGUI>(question, "_yesText").text}: {Shows()}");
    Click(GameObject.Find("Canvas/Play"));
    // With a save for E1, the tile must now show its restart button.
    Check(Host.Get<Button>(Chapter1(), "restartButton").gameObject.activeSelf, $"Play: {Shows()}; {Chapters()}");
    Click(Host.Get<Button>(Chapter1(), "playButton").gameObject);
    Host.Tick();
    // Play resumes instead of restarting: the player is back at the pier with the compass still
    // held.
    Check(Scene() == level && Here() == pierId.name && Inventory() == "Compass x1", $"chapter 1 Play resumes: {Level()}");

    string Scene() => SceneManager.GetActiveScene().name;
    // Null outside the level scene, so checks in the menu never consult HotspotManager.
    string Here() => Scene() == level ? HotspotManager.CurrentHotspot?.SaveID : null;
    string Pos(Vector3 p) => $"({p.x:0.0}, {p.y:0.0}, {p.z:0.0})";
    // Only items with a positive state count, written as "Compass x1".
    string Inventory() => string.Join(", ", GameStateItem.GetAllItems().Where(p => p.Value.state > 0).Select(p => $"{p.Key.name} x{p.Value.state}"));
    // Reads the prefs file itself; a file not yet written reads as an empty object.
    JObject Prefs() => File.Exists(prefsFile) ? JObject.Parse(File.ReadAllText(prefsFile)) : new JObject();
    // SAVEGAME_E1 is a JSON string inside the prefs JSON, so it is parsed a second time; with no
    // save yet the result is empty.
    JObject Save() => Prefs()["SAVEGAME_E1"] is JToken save ? JObject.Parse((string)save) : new JObject();
    // Unformatted JSON with quotes trimmed: a string value comes back bare, as Noah, while arrays
    // such as Items keep their bracketed JSON text for Contains.
    string Saved(string key) => Save()[key]?.ToString(Formatting.None).Trim('"');
    // Only strings and non-empty arrays or objects are listed; numbers, booleans and empty
    // containers are left out.
    string Saves() => $"prefs file [{string.Join(", ", Prefs().Properties().Select(p => p.Name))}], SAVEGAME_E1 holds " +
        string.Join(", ", Save().Properties().Where(p => p.Value.HasValues || p.Value.Type == JTokenType.String).Select(p => $"{p.Name} {Saved(p.Name)}"));
    ChapterButton Chapter1() => GameObject.Find($"Canvas/Chapter Screen/Chapters/Chapter Button {e1.name}").GetComponent<ChapterButton>();
    string Level() => $"scene {Scene()}, player at {Pos(Player.Movement.GetPosition())}, hotspot {Here()}, " +
        $"clickable [{string.Join(", ", spots.Where(s => Area(s).activeInHierarchy))}], inventory [{Inventory()}]";
    string Shows()
    {
        // FindObjectOfType and GameObject.Find return only active objects, so the list names what
        // is shown at that moment.
        var screens = new (string, Object)[] { ("chapter screen", Object.FindObjectOfType<ChapterScreen>()), ("character screen", Object.FindObjectOfType<CharacterScreen>()),
            ("new-item screen", Object.FindObjectOfType<UiNewItem>()), ("prompt", Object.FindObjectOfType<UIPrompt>()), ("Play button", GameObject.Find("Canvas/Play")) };
        return $"scene {Scene()} shows [{string.Join(", ", screens.Where(s => s.Item2).Select(s => s.Item1))}]";
    }
    string Chapters() => string.Join(", ", Object.FindObjectsOfType<ChapterButton>().Select(b =>
    {
        // Buttons and ChapterProgress are Components while locked is a GameObject; the switch
        // reads activeSelf from either, and any other type throws at the cast.
        var parts = new[] { "locked", "playButton", "restartButton", "chapterProgress" }.Where(f => Host.Get<object>(b, f) switch
        {
            Component c => c.gameObject.activeSelf,
            var o => ((GameObject)o).activeSelf
        });
        var done = Host.Get<TextMeshProUGUI>(Host.Get<ChapterProgress>(b, "chapterProgress"), "progressText").text;
        // The progress text is appended only when the progress part is active.
        return $"\"{Host.Get<TextMeshProUGUI>(b, "chapterName").text}\" [{string.Join(" ", parts)}{(parts.Contains("chapterProgress") ? " " + done : "")}]";
    }));
    string Selected()
    {
        var screen = Object.FindObjectOfType<CharacterScreen>();
        // A character counts as selected when its button's model object is active.
        var picked = Host.Get<CharacterButton[]>(screen, "_buttons").Where(b => Host.Get<GameObject>(b, "model").activeSelf).Select(b => b.Character.name);
        return $"{string.Join(", ", picked)} (name \"{Host.Get<TextMeshProUGUI>(screen, "_name").text}\", info \"{Host.Get<TextMeshProUGUI>(screen, "_longInfo").text}\")";
    }
}

void Check(bool ok, string shows)
{
    // The line is printed before testing, so the failing check's state still shows.
    Console.WriteLine($"{step + 1,2}. {shows}");
    // Any exception, error or assert log fails the check even when ok holds; with none,
    // FirstOrDefault gives the default entry, whose message is null.
    var fault = Host.Logs.FirstOrDefault(l => l.type == LogType.Exception || l.type == LogType.Error || l.type == LogType.Assert);
    if (!ok || fault.message != null)
        throw new InvalidOperationException($"not the expected state {fault.message}");
    // step advances only after success, so a failure names the check that failed.
    step++;
}

// The player's click: pointer down and click through the event system, each frame's work after it.
void Click(GameObject target)
{
    // Unity's ! also catches destroyed objects, and an inactive target throws, as a hidden object
    // can't be clicked.
    if (!target || !target.activeInHierarchy)
        throw new InvalidOperationException($"nothing to click at {target}");
    var pointer = new PointerEventData(EventSystem.current) { position = target.transform.position };
    // ExecuteHierarchy walks up from the target to the first object with a handler, so a click on
    // a child reaches the button or hotspot above it.
    ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerDownHandler);
    ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerClickHandler);
    // One frame follows each click so the listeners' effects are in place before the next check.
    Host.Tick();
}

// A click on a hotspot's click area, which the physics raycaster hits while it is shown.
void Tap(string spot) => Click(Area(spot));

// Relies on Spot renaming the click point instance; an unknown hotspot name throws at
// GetComponent.
GameObject Area(string spot) => Host.Get<GameObject>(GameObject.Find(spot + "/Click Point").GetComponent<HotspotClickPoint>(), "_clickArea");

void Link(Hotspot from, Hotspot to, BezierSpline path, bool inverted)
{
    // Transform.Find gives a true null when absent, so ?? works; later links from the same hotspot
    // reuse the Neighbors child and add another HotspotNeighborData to it.
    var container = from.transform.Find("Neighbors") ?? Go("Neighbors", from).transform;
    container.gameObject.AddComponent<HotspotNeighborData>().Setup(to.GetComponent<HotspotNeighbors>(), path, inverted);
}

GameObject Go(string name, Object parent = null)
{
    var go = new GameObject(name);
    if (parent)
        go.transform.SetParent(parent is GameObject g ? g.transform : ((Component)parent).transform, false);
    return go;
}

T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component => Set(go.AddComponent<T>(), fields);

T Set<T>(T target, params (string field, object value)[] fields)
{
    foreach (var (field, value) in fields)
        Host.Set(target, field, value);
    return target;
}

// Img, Text and Btn each make a named child object holding that one UI component.
Image Img(string name, Object parent) => Go(name, parent).AddComponent<Image>();

TextMeshProUGUI Text(string name, Object parent) => Go(name, parent).AddComponent<TextMeshProUGUI>();

Button Btn(string name, Object parent) => Go(name, parent).AddComponent<Button>();
