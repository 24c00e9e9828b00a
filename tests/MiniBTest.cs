using System;
using System.Collections.Generic;
using System.Reflection;
using I2.Loc;
using Talrafen.Minigame;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Talrafen.Tests
{
    public abstract class MiniBTest : GameTest
    {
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

        protected static GameObject PrefabUi(string name) => Host.Prefab(name).AddComponent<RectTransform>().gameObject;

        protected static GameObject Sized(GameObject go, float width, float height)
        {
            ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
            return go;
        }

        protected static T Set<T>(T target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields)
                Host.Set(target, field, value);
            return target;
        }

        protected static AudioClip Clip() => AudioClip.Create("clip", 44100, 1, 44100, false);

        protected static Sprite NewSprite() => Sprite.Create(new Texture2D(4, 2), new Rect(0, 0, 4, 2), Vector2.zero);

        // The container every minigame prefab holds: intro and end panels, quit button.
        protected static MinigamePanelContainer Panels(GameObject root)
        {
            var panels = Ui<MinigamePanelContainer>("Panels", root);
            var intro = Ui("Intro", panels);
            var end = Ui("End", panels);
            return Set(panels, ("introPanel", intro.transform), ("introTitle", Ui<TextMeshProUGUI>("Title", intro)),
                ("introTextField", Ui<TextMeshProUGUI>("Text", intro)), ("endPanel", end.transform), ("endTextField", Ui<TextMeshProUGUI>("Text", end)),
                ("btnQuit", Ui<Button>("Quit", panels)), ("wonText", Term("won")), ("lostText", Term("lost")));
        }

        protected static bool EndShown(Component game, string text)
        {
            var end = game.transform.Find("Panels/End");
            return end.gameObject.activeSelf && end.Find("Text").GetComponent<TMP_Text>().text == text;
        }

        protected static PointerEventData Pointer(Vector2 position, GameObject drag = null) =>
            new PointerEventData(EventSystem.current) { position = position, pointerDrag = drag };
    }
}
