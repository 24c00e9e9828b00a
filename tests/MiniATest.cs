/*
 * Serves as the base class for the minigame tests. It builds scene objects and prefabs in code,
 * sets serialized fields by name through the host, and fakes clicks and pointer data through
 * ExecuteEvents. Each test instance starts with the save data cleared, so unlock checks only see
 * what that test did.
 */
using System;
using System.Collections.Generic;
using Talrafen.Minigame;
using Talrafen.Savegame;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Talrafen.Tests
{
    public abstract class MiniATest : GameTest
    {
        protected MiniATest() => SaveGame.ClearAllData();

        /// <summary>
        /// Every object gets a RectTransform before anything else, so UI components added next find
        /// one; parent may be a GameObject or any Component, and SetParent keeps local values
        /// rather than the world position.
        /// </summary>
        protected static GameObject Ui(string name, UnityEngine.Object parent = null, params Type[] types)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent)
                go.transform.SetParent(parent is GameObject g ? g.transform : ((Component)parent).transform, false);
            foreach (var type in types)
                go.AddComponent(type);
            return go;
        }

        protected static T Ui<T>(string name, UnityEngine.Object parent = null) where T : Component => Ui(name, parent, typeof(T)).GetComponent<T>();

        protected static GameObject Prefab(string name, float width = 0, float height = 0)
        {
            var go = Host.Prefab(name);
            ((RectTransform)go.AddComponent<RectTransform>().transform).sizeDelta = new Vector2(width, height);
            return go;
        }

        /// <summary>
        /// Applies each name and value pair in order through Host.Set and returns the target, so a
        /// build can be nested inside an argument.
        /// </summary>
        protected static T Set<T>(T target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields)
                Host.Set(target, field, value);
            return target;
        }

        /// <summary>
        /// Mono clip at 1000 samples per second, so seconds times 1000 samples gives the asked
        /// length: 1 second is 1000 samples.
        /// </summary>
        protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

        // What every minigame prefab holds: intro and end panels (the end panel's button closes), quit button.
        protected static MinigamePanelContainer Panels(UnityEngine.Object root, AudioClip won = null, AudioClip lost = null)
        {
            var panels = Ui<MinigamePanelContainer>("Panels", root);
            var intro = Ui("Intro", panels);
            var end = Ui("End", panels);
            Host.Wire(Ui<Button>("Close", end).onClick, panels, nameof(panels.CloseGame));
            // The won and lost texts are "won" and "lost", the strings the tests compare EndText
            // with.
            return Set(panels, ("introPanel", intro.transform), ("introTitle", Ui<TextMeshProUGUI>("Title", intro)),
                ("introTextField", Ui<TextMeshProUGUI>("Text", intro)), ("endPanel", end.transform), ("endTextField", Ui<TextMeshProUGUI>("Text", end)),
                ("btnQuit", Ui<Button>("Quit", panels)), ("wonText", Term("Won", "won")), ("lostText", Term("Lost", "lost")), ("wonSound", won), ("lostSound", lost));
        }

        protected static string EndText(Component game)
        {
            var end = game.transform.Find("Panels/End");
            // Null while the end panel is inactive, so tests can assert that no result is shown
            // yet.
            return end.gameObject.activeSelf ? end.Find("Text").GetComponent<TMP_Text>().text : null;
        }

        protected static void CloseEnd(Component game) => Click(game.transform.Find("Panels/End/Close"));

        /// <summary>
        /// Needs an object named SoundPlayer with an AudioSource in the scene.
        /// </summary>
        protected static bool Sounding() => GameObject.Find("SoundPlayer").GetComponent<AudioSource>().isPlaying;

        /// <summary>
        /// pointerDrag names the dragged object, which drop handlers read from the event data.
        /// </summary>
        protected static PointerEventData Pointer(Vector2 position, GameObject drag = null) =>
            new PointerEventData(EventSystem.current) { position = position, pointerDrag = drag };

        protected static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, Pointer(Vector2.zero), ExecuteEvents.pointerClickHandler);
    }
}
