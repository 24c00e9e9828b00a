/*
 * Shared helpers for minigame tests, building on MiniATest: UI prefab and sizing helpers, a
 * one-second mono clip, a small sprite, and a check of the end panel's text.
 */
using TMPro;
using UnityEngine;

namespace Talrafen.Tests
{
    public abstract class MiniBTest : MiniATest
    {
        protected static GameObject PrefabUi(string name) => Host.Prefab(name).AddComponent<RectTransform>().gameObject;

        protected static GameObject Sized(GameObject go, float width, float height)
        {
            ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
            return go;
        }

        /// <summary>
        /// 44100 samples at 44100 Hz on one channel is one second of audio.
        /// </summary>
        protected static AudioClip Clip() => AudioClip.Create("clip", 44100, 1, 44100, false);

        protected static Sprite NewSprite() => Sprite.Create(new Texture2D(4, 2), new Rect(0, 0, 4, 2), Vector2.zero);

        protected static bool EndShown(Component game, string text)
        {
            var end = game.transform.Find("Panels/End");
            // Requires both that Panels/End is active and that its Text child matches, so a hidden
            // panel with the right text still counts as false.
            return end.gameObject.activeSelf && end.Find("Text").GetComponent<TMP_Text>().text == text;
        }
    }
}
