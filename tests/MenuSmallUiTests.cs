/*
 * Tests for small UI pieces and timed screens: a confirm prompt, hyperlink clicks, expandable
 * panels, player icons, sounds, wiggle and close buttons, safe-area pinning, splash screens and
 * video players. Each test builds its objects through the `MenuTests` helpers and advances
 * simulated time with `Host.Run` or `Host.Tick`. It then checks visibility, opened URLs, audio
 * mute state and the active scene. The video tests share `MusicMuted`, which reads the mute flag
 * of the second audio source on the "SoundPlayer" object.
 */
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Minigame;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using static Xunit.Assert;

namespace Talrafen.Tests
{
    public class MenuSmallUiTests : MenuTests
    {
        /// <summary>
        /// Throws if no object named SoundPlayer exists or if it has fewer than two audio sources.
        /// </summary>
        private static bool MusicMuted => GameObject.Find("SoundPlayer").GetComponents<AudioSource>()[1].mute;

        /// <summary>
        /// Every container built here plays a 2-second clip; the timings in the video test are
        /// measured against that length.
        /// </summary>
        private static VideoContainer Container(bool skippable) => Build<VideoContainer>(null, ("videoClip", new VideoClip("clip", 2)), ("isSkippable", skippable));

        [Fact]
        public void PromptProxyRaisesConfirmOrDecline()
        {
            int yes = 0, no = 0;
            var proxy = Build<UIPromptProxy>(null, ("_promptPrefab", Prefab<UIPrompt>("Prompt")), ("_question", Term("Sure?")));
            Get<UnityEvent>(proxy, "Confirm").AddListener(() => yes++);
            Get<UnityEvent>(proxy, "Decline").AddListener(() => no++);
            proxy.Show();
            // Show places exactly one prompt under its container.
            Equal(1, Get<Transform>(proxy, "_promptContainer").childCount);
            // Answer presses yes, checks that the prompt is gone after one tick and returns the
            // question that was shown.
            Equal("Sure?", Answer(true));
            proxy.Show();
            Answer(false);
            // Each answer raised its own event exactly once.
            Equal((1, 1), (yes, no));
        }

        [Fact]
        public void OpenHyperlinkOpensLinkUnderPointer()
        {
            var text = Build<TextMeshProUGUI>(t => t.text = "Visit <link=\"https://example.org\">site</link>");
            text.gameObject.AddComponent<OpenHyperlink>();
            Host.Tick();
            // The two clicks land at different x positions on the same text, and only one URL is
            // opened, so exactly one position hit the link.
            foreach (var x in new[] { -40f, 30f })
            {
                Host.SetMousePosition(new Vector2(x, 0));
                ExecuteEvents.Execute(text.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            }
            Equal(new[] { "https://example.org" }, Host.OpenedUrls);
        }

        [Fact]
        public void WidgetsExpandCloseWiggleShowPlayerAndPlay()
        {
            var portrait = new Texture2D(8, 16);
            // With this character set as the player, the icon sprite is expected to use its 8x16
            // portrait texture.
            GameStateCharacter.SetCharacter(Host.Asset<GameStateCharacter>("Anna", ("portrait", portrait)));
            var icon = Build<ReplaceSpriteRendererWithPlayerIcon>().GetComponent<SpriteRenderer>();
            var sound = Build<PlaySoundEffect>(null, ("_clip", AudioClip.Create("click", 44100, 1, 44100, false)));
            // A maxVariance of 0.1 shows up as a y scale of 1.1 once it is rounded to two
            // decimals.
            var wiggle = Build<UIWiggle>(null, ("maxVariance", 0.1f)).transform;
            var panel = Build<ExpandPanel>();
            False(Shown(panel, "content"));
            panel.ToggleContent();
            True(Shown(panel, "content"));
            panel.ToggleContent();
            Host.Run(0.2f);
            // After closing and 0.2 seconds, the content is hidden and the button image has turned
            // to 45 degrees.
            Equal((false, 45f), (Shown(panel, "content"), Mathf.Round(Get<Transform>(panel, "buttonImage").localEulerAngles.z)));
            Equal((portrait, 1.1f), (icon.sprite.texture, Mathf.Round(wiggle.localScale.y * 100) / 100));
            sound.Play();
            // The effect plays on the first audio source of SoundPlayer, not the second one used
            // by `MusicMuted`.
            True(GameObject.Find("SoundPlayer").GetComponent<AudioSource>().isPlaying);
            Click(Build<UiCloseButton>(null, ("rootObject", panel.gameObject)));
            Host.Tick();
            // The close button destroyed its root object, so the panel reference now compares as
            // false.
            False(panel);
        }

        // The safe area's inset, scaled to the parent, adds to the original offsets (5, 4) / (-5, -4); an ignored axis keeps them.
        [Theory]
        [InlineData(false, 55, 29, -55, -19)]
        [InlineData(true, 5, 4, -5, -4)]
        public void PinToSafeAreaInsetsByTheSafeAreaScaledToItsParent(bool ignore, float minX, float minY, float maxX, float maxY)
        {
            // The expected offsets imply a parent scale of one half: a left inset of 100 and a
            // bottom inset of 50 become 50 and 25, giving 5+50=55 and 4+25=29.
            Host.SetSafeArea(new Rect(100, 50, 1720, 1000));
            var pin = Build<RectTransform>(canvas =>
            {
                canvas.sizeDelta = new Vector2(960, 540);
                var rect = Add<RectTransform>(canvas, "Pin");
                (rect.anchorMin, rect.anchorMax, rect.offsetMin, rect.offsetMax) = (Vector2.zero, Vector2.one, new Vector2(5, 4), new Vector2(-5, -4));
                Set(rect.gameObject.AddComponent<PinToSafeArea>(), ("ignoreXAxis", ignore), ("ignoreYAxis", ignore));
            }).GetChild(0) as RectTransform;
            // Waits a short while so the pinning has been applied before the offsets are read.
            Host.Run(0.1f);
            Equal((new Vector2(minX, minY), new Vector2(maxX, maxY)), (pin.offsetMin, pin.offsetMax));
        }

        [Fact]
        public void SplashScreenFadesInThenLoadsMenu()
        {
            var logo = Get<Image>(Build<SplashScreen>(null, ("_duration", 1f)), "_logo");
            Host.Run(0.5f);
            // Halfway through the 1-second duration the logo alpha is still partway between 0.1
            // and 0.9.
            InRange(logo.color.a, 0.1f, 0.9f);
            Host.Run(0.6f);
            // After 1.1 seconds the fade has completed and the Menu scene has been loaded.
            Equal((1f, "Menu"), (logo.color.a, Scene));
        }

        [Fact]
        public void SplashVideoPlaysThenLoadsMenu()
        {
            var splash = Build<SplashVideo>();
            Get<VideoPlayer>(splash, "_videoPlayer").clip = new VideoClip("logo", 1);
            Host.Run(0.1f);
            // While the clip plays, the black end cover stays disabled.
            True(Get<VideoPlayer>(splash, "_videoPlayer").isPlaying && !Get<Image>(splash, "_coverBlackEndScreen").enabled);
            Host.Run(0.8f);
            // At 0.9 seconds of a 1-second clip no scene is loaded yet; by 1.1 seconds the Menu
            // scene is active.
            Equal("", Scene);
            Host.Run(0.2f);
            Equal("Menu", Scene);
        }

        [Fact]
        public void VideoContainerMutesMusicAndEndsOnFinishOrSkip()
        {
            var container = Container(true);
            int done = 0, playbackDone = 0;
            container.VideoDone += () => done++;
            Get<UnityEvent>(container, "videoPlaybackDone").AddListener(() => playbackDone++);
            // Music is muted during playback; the skip button appears between 0.9 and 1.1 seconds.
            Host.Run(0.9f);
            True(MusicMuted && !Shown(container, "skipButton"));
            Host.Run(0.2f);
            True(Shown(container, "skipButton"));
            // Skipping raises both done callbacks, deactivates the container and unmutes the
            // music.
            container.SkipVideo();
            Equal((1, 1, false, false), (done, playbackDone, Shown(container), MusicMuted));

            // Reactivating replays the clip; after 2.1 seconds it has ended on its own with the
            // same effects as a skip.
            container.gameObject.SetActive(true);
            Host.Run(2.1f);
            Equal((2, 2, false, false), (done, playbackDone, Shown(container), MusicMuted));

            var unskippable = Container(false);
            Host.Run(1.5f);
            // On a container that is not skippable, SkipVideo only logs a warning; the video keeps
            // playing and the music stays muted.
            unskippable.SkipVideo();
            True(Logged(LogType.Warning, "not set to skippable") && !Shown(unskippable, "skipButton"));
            True(Shown(unskippable) && MusicMuted && Get<VideoPlayer>(unskippable, "videoPlayer").isPlaying);

            // With `disableOnDone` off, the container stays active after the clip ends, and the
            // skip button is not shown.
            var kept = Build<VideoContainer>(null, ("videoClip", new VideoClip("clip", 2)), ("disableOnDone", false));
            Host.Run(2.1f);
            True(Shown(kept) && !Shown(kept, "skipButton"));
        }

        [Fact]
        public void MouseVideoPlaysThenDestroysItself()
        {
            var canvas = Build<MouseVideoCanvas>();
            // Timeline checked: the play button is gone by 0.55 s, the timestamp reads "0:02" by
            // 1.05 s, the canvas fades with its circle at x 150 by 1.55 s, and it is destroyed by
            // 2.05 s.
            Host.Run(0.55f);
            False(Shown(canvas, "playButton"));
            Host.Run(0.5f);
            Equal("0:02", Text(canvas, "timestampStart"));
            Host.Run(0.5f);
            True(canvas && Get<CanvasGroup>(canvas, "canvasGroup").alpha < 0.5f && Get<RectTransform>(canvas, "circleButton").anchoredPosition.x == 150);
            Host.Run(0.5f);
            False(canvas);
        }
    }
}
