/*
 * Tests sound, animation and small visual helpers. Character builds a body animator with a base
 * layer of named states and a Talk layer, sets the character's layer and state lists, and lets
 * half a second pass. The character tests then drive it through Play, SetTalking, Revert and the
 * Webby intro and outro. The other tests cover ambiance switching in SoundPlayer, animator state
 * behaviours, and billboard, hover and anchor-line placement.
 */
using System;
using System.Collections.Generic;
using Talrafen.Animation;
using Talrafen.Navigation;
using Talrafen.UI;
using UnityEngine;
using Xunit;

namespace Talrafen.Tests
{
    public class NavMediaTests : NavTest
    {
        private Animator _animator;

        private static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

        private bool In(int layer, string state) => _animator.GetCurrentAnimatorStateInfo(layer).IsName(state);

        private T Character<T>(Action<T> setUp = null) where T : CharacterAnimation
        {
            T character = null;
            Host.Build(() =>
            {
                var go = new GameObject("Character");
                _animator = Child("Body", go).AddComponent<Animator>();
                foreach (var state in new[] { "Idle", "Sit", "Wave", "IntroMenu", "OutroMenu" })
                    _animator.AddState(0, state, 1f);
                _animator.AddLayer("Talk");
                _animator.AddState(1, "NotTalking", 1f);
                _animator.AddState(1, "RandomTalking", 1f);
                // Base Layer with Sit is the state the tests expect the character to start in and
                // to revert to.
                character = With(go.AddComponent<T>(), ("_animationLayers", new[] { "Base Layer" }), ("_animationStates", new[] { "Sit" }));
                setUp?.Invoke(character);
            });
            Host.Run(0.5f);
            return character;
        }

        [Fact]
        public void SoundPlaysOneShotsLevelAmbianceAndItsOverride()
        {
            var wind = Clip("wind");
            var rain = Clip("rain");
            GameObject shelter = null;
            Host.Build(() =>
            {
                With(new GameObject("Level").AddComponent<LevelInfo>(), ("ambianceSound", wind));
                shelter = new GameObject("Shelter");
                With(shelter.AddComponent<AmbianceSoundOverride>(), ("audioClip", rain));
                shelter.SetActive(false);
            });
            Host.Tick();
            // SoundPlayer is expected to hold two sources: index 0 for one-shots and index 1 for
            // the looping ambiance.
            var sources = GameObject.Find("SoundPlayer").GetComponents<AudioSource>();
            Assert.Same(wind, sources[1].clip);
            Assert.True(sources[1].isPlaying && sources[1].loop);
            // Activating the override swaps the ambiance to rain at once, without a Tick, and
            // deactivating it swaps back to the level's wind.
            shelter.SetActive(true);
            Assert.Same(rain, sources[1].clip);
            shelter.SetActive(false);
            Assert.Same(wind, sources[1].clip);
            SoundPlayer.PlayOneShot(rain);
            Assert.True(sources[0].isPlaying);
        }

        [Fact]
        public void CharacterPlaysStateCallsBackRevertsToSetOrDefaultStatesAndTalks()
        {
            var character = Character<CharacterAnimation>();
            Assert.True(In(0, "Sit") && In(1, "NotTalking"));
            var played = 0;
            // Wave is still playing at 0.9 s with no callback, and the callback has run once by
            // 1.4 s.
            character.Play("Wave", 0, () => played++);
            Host.Run(0.9f);
            Assert.True(In(0, "Wave"));
            Assert.Equal(0, played);
            Host.Run(0.5f);
            Assert.Equal(1, played);
            character.SetTalking(true);
            Host.Run(0.5f);
            Assert.True(In(1, "RandomTalking"));
            character.Revert();
            Host.Run(0.5f);
            Assert.True(In(0, "Sit") && In(1, "NotTalking"));
            // On layer 7, which the animator does not have, the callback runs at once, without any
            // time passing.
            character.Play("Wave", 7, () => played++);
            Assert.Equal(2, played);
        }

        [Fact]
        public void WebbyShowsUiCameraAndImageOnlyWhilePlaying()
        {
            UiCamera camera = null;
            UiImage3d image = null;
            var webby = Character<WebbyAnimation>(w =>
            {
                With(w, ("_camera", camera = new GameObject("UiCamera").AddComponent<UiCamera>()), ("_image", image = new GameObject("Image").AddComponent<UiImage3d>()));
            });
            // The UI camera and image stay inactive until Intro, whose callback has run 1.5 s
            // later; Revert deactivates both again.
            Assert.False(camera.gameObject.activeSelf || image.gameObject.activeSelf);
            var done = false;
            webby.Intro(() => done = true);
            Assert.True(camera.gameObject.activeSelf && image.gameObject.activeSelf);
            Host.Run(1.5f);
            Assert.True(done);
            webby.Outro();
            Host.Run(0.5f);
            Assert.True(In(0, "OutroMenu"));
            webby.Revert(false, true);
            Assert.False(camera.gameObject.activeSelf || image.gameObject.activeSelf);
        }

        [Fact]
        public void StateBehavioursPickIdleIndexAndPlaySound()
        {
            var clip = Clip("step");
            AudioSource source = null;
            Host.Build(() =>
            {
                _animator = new GameObject("Npc").AddComponent<Animator>();
                source = _animator.gameObject.AddComponent<AudioSource>();
                _animator.AddState(0, "Idle", 1f, Host.Asset<IdleAnimDecider>("idle"), Host.Asset<PlaySound>("step", ("_clip", clip)));
                // A second animator with no AudioSource, whose PlaySound is expected only to log a
                // warning naming that animator.
                new GameObject("Mute").AddComponent<Animator>().AddState(0, "Idle", 1f, Host.Asset<PlaySound>("step", ("_clip", clip)));
            });
            var seen = new HashSet<int>();
            // Each restart of Idle lets IdleAnimDecider set the IdleAnim integer; forty restarts
            // are expected to turn up exactly the indexes 0, 1 and 2.
            for (var i = 0; i < 40; i++)
            {
                _animator.Play("Idle", 0, 0f);
                Host.Tick();
                seen.Add(_animator.GetInteger("IdleAnim"));
            }
            Assert.Equal(new HashSet<int> { 0, 1, 2 }, seen);
            Assert.Same(clip, source.clip);
            Assert.True(source.isPlaying);
            Assert.True(Logged(LogType.Warning, "Animator Mute does not have an AudioSource component."));
        }

        [Fact]
        public void BillboardFacesCameraHoverBobsAndAnchorLineReachesGround()
        {
            Transform board = null, hover = null, icon = null, ground = null;
            AnchorLine anchor = null;
            Host.Build(() =>
            {
                new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
                board = new GameObject("Board").AddComponent<Billboard>().transform;
                hover = With(new GameObject("Hover").AddComponent<HoverAnimation>(), ("_amplitude", 2f), ("_frequency", Mathf.PI)).transform;
                hover.localPosition = Vector3.up;
                icon = new GameObject("Icon").transform;
                icon.localPosition = new Vector3(3, 5, 4);
                anchor = new GameObject("Anchor").AddComponent<AnchorLine>();
                With(anchor, ("_referenceObject", icon), ("_line", anchor.gameObject.AddComponent<LineRenderer>()), ("_bottom", ground = new GameObject("Ground").transform), ("_zPosition", 0.5f));
            });
            Host.Run(0.5f);
            // With the camera 10 m back at z -10, the billboard at the origin must face along -z,
            // toward it.
            Assert.Equal(-1f, board.forward.z, 3);
            // The hover starts at height 1 with amplitude 2 and is expected at height 3 after 0.5
            // s.
            Assert.Equal(3f, hover.localPosition.y, 2);
            // The anchor takes the icon's x and z with y 0, giving (3, 0, 4). Its line runs from
            // the _zPosition value 0.5 up to the icon's height 5, and the bottom marker sits at
            // 0.5.
            Assert.Equal(new Vector3(3, 0, 4), anchor.transform.localPosition);
            var line = anchor.GetComponent<LineRenderer>();
            Assert.Equal(new Vector3(0, 0.5f, 0), line.GetPosition(0));
            Assert.Equal(new Vector3(0, 5, 0), line.GetPosition(1));
            Assert.Equal(new Vector3(0, 0.5f, 0), ground.localPosition);
        }
    }
}
