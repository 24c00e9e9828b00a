/*
 * Base class for the menu tests. Its constructor resets the save data and the current episode,
 * then registers the Menu, End and E1_Room scenes with empty setups so that they can be loaded.
 * The helpers wrap `Host`'s field access by name. `Build` and `Prefab` create components inside
 * `Host`, and `Wire` fills every still-empty serialized object field with a child object,
 * recursing into the components it adds. Further helpers read visibility and text, send clicks,
 * answer the single open prompt, and create episode assets and dummy minigames.
 */
using System.Collections.Generic;
using System.Reflection;
using Talrafen.Episodes;
using Talrafen.Minigame;
using Talrafen.Savegame;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Xunit.Assert;

namespace Talrafen.Tests
{
    public abstract class MenuTests : GameTest
    {
        /// <summary>
        /// Runs before every test, because xUnit creates a new instance for each one.
        /// </summary>
        protected MenuTests()
        {
            SaveGame.ClearAllData();
            EpisodeManager.BeginEpisode(null);
            // The empty setups exist only so that these names can become the active scene read by
            // `Scene`.
            foreach (var scene in new[] { "Menu", "End", "E1_Room" })
                Host.Scene(scene, () => { });
        }

        protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        protected static T Get<T>(object owner, string field) => Host.Get<T>(owner, field);

        /// <summary>
        /// Returns the target so that field setting can be chained inside expressions.
        /// </summary>
        protected static T Set<T>(T target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields)
                Host.Set(target, field, value);
            return target;
        }

        // Gives empty serialized object fields but prefabs a child holding them, as the prefab would.
        protected static T Wire<T>(T component, params (string field, object value)[] fields) where T : Component
        {
            // Supplied values are applied first, and the check below only fills empty fields, so
            // they are never replaced.
            foreach (var field in Set(component, fields).GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // `TMP_Text` is abstract and cannot be added, so the concrete `TextMeshProUGUI` is
                // used for such fields.
                var kind = field.FieldType == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : field.FieldType;
                // A field is filled only if it is serialized, currently null or destroyed, not
                // named like a prefab field, and of a GameObject or Component type.
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !(field.GetValue(component) as Object) && !field.Name.EndsWith("refab")
                    && (kind == typeof(GameObject) || typeof(Component).IsAssignableFrom(kind)))
                {
                    // The child is named after the field, so tests can find it with
                    // `transform.Find`.
                    var child = Add<RectTransform>(component, field.Name);
                    // A GameObject field gets the child itself, a field that accepts a
                    // RectTransform gets the child's RectTransform, and any other component type
                    // is added to the child and wired in turn.
                    field.SetValue(component, kind == typeof(GameObject) ? child.gameObject : kind.IsInstanceOfType(child) ? child : Wire(child.gameObject.AddComponent(kind)));
                }
            }
            return component;
        }

        protected static T Add<T>(Component parent, string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            // A null parent leaves the new object at the scene root.
            go.transform.SetParent(parent?.transform);
            // The RectTransform replaces the plain Transform first, so UI components added after
            // it sit on a RectTransform.
            return go.AddComponent<RectTransform>().gameObject.AddComponent<T>();
        }

        protected static T Prefab<T>(string name, params (string, object)[] fields) where T : Component =>
            Wire(Host.Prefab(name).AddComponent<RectTransform>().gameObject.AddComponent<T>(), fields);

        protected static T Build<T>(System.Action<T> setUp = null, params (string, object)[] fields) where T : Component
        {
            T component = null;
            // The component is created and wired inside `Host.Build`'s callback, and `setUp` then
            // runs on it there; a null `setUp` becomes a no-op.
            Host.Build(() => (setUp ?? (c => { }))(component = Wire(Add<T>(null), fields)));
            return component;
        }

        /// <summary>
        /// Reads `activeSelf`, so an object counts as shown even if one of its parents is inactive.
        /// </summary>
        protected static bool Shown(Component component) => component.gameObject.activeSelf;

        /// <summary>
        /// The named field may hold either a GameObject or a Component; both are handled.
        /// </summary>
        protected static bool Shown(object owner, string field) => Get<Object>(owner, field) is GameObject go ? go.activeSelf : Shown(Get<Component>(owner, field));

        protected static string Text(object owner, string field) => Get<TMP_Text>(owner, field).text;

        protected static Sprite Blank() => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.one / 2);

        protected static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        protected static string Answer(bool yes)
        {
            // `Single` fails unless exactly one prompt exists.
            var prompt = Single(Object.FindObjectsOfType<UIPrompt>());
            var question = Text(prompt, "_text");
            Get<Button>(prompt, yes ? "_yesButton" : "_noButton").onClick.Invoke();
            Host.Tick();
            // The prompt must have been destroyed after the button press and one tick.
            Empty(Object.FindObjectsOfType<UIPrompt>());
            return question;
        }

        /// <summary>
        /// Builds an episode asset with default id, name, icons, quest count and start scene, then
        /// applies any overrides.
        /// </summary>
        protected static EpisodeDefinition Episode(string id, params (string, object)[] fields) => Set(Host.Asset<EpisodeDefinition>(id,
            ("id", id), ("episodeName", Term("Episode " + id)), ("icon", Blank()), ("lockedIcon", Blank()), ("panelIcon", Blank()),
            ("numberOfMainQuests", 4), ("startScene", Host.Asset<SceneManagement.SceneIndex>("Room", ("_sceneName", "Room")))), fields);

        protected static EpisodeCollection Episodes(params EpisodeDefinition[] episodes) => Host.Asset<EpisodeCollection>("All", ("Episodes", episodes));

        /// <summary>
        /// Adds a wired panel container under the dummy.
        /// </summary>
        protected static MinigameDummy Minigame(string name, string title = null)
        {
            var game = Prefab<MinigameDummy>(name, ("introTitle", title));
            Wire(Add<MinigamePanelContainer>(game));
            return game;
        }
    }
}
