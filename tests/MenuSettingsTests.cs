/*
 * Tests for the settings-side menus. Each test builds a component with the `MenuTests` helpers,
 * which set serialized fields by name and fill empty object fields with child objects. It then
 * drives the component through its public methods, simulated clicks or numpad presses, and
 * advances time with `Host.Tick` and `Host.Run`. The checks cover visibility, mixer values,
 * PlayerPrefs keys, screen settings, save data and the active scene. xUnit creates a fresh class
 * instance for every test, so each test gets its own `_mixer`, and the base constructor resets the
 * save data first.
 */
using System.Linq;
using IngameDebugConsole;
using Talrafen.Minigame;
using Talrafen.Savegame;
using Talrafen.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

namespace Talrafen.Tests
{
    public class MenuSettingsTests : MenuTests
    {
        /// <summary>
        /// Mixer exposing the three volume parameters that the sound test reads; it is handed to
        /// `SoundMenu` through its "mixer" field.
        /// </summary>
        private readonly AudioMixer _mixer = new AudioMixer("VolumeMaster", "VolumeSpeech", "VolumeMusic");

        /// <summary>
        /// Presses each digit on the input's numpad, then submits once, so a whole string is
        /// checked as one attempt.
        /// </summary>
        private static void Type(PasswordInput input, string digits)
        {
            foreach (var digit in digits)
                Get<Numpad>(input, "_numpad").NumpadButtonPressed(digit - '0');
            input.SubmitPassword();
        }

        [Fact]
        public void SettingsMenuTogglesAndOpensScreens()
        {
            // Each screen prefab is named so that its instantiated "(Clone)" can be found by name
            // at the end of the test.
            var menu = Build<SettingsMenu>(null, ("soundMenu", Prefab<SoundMenu>("Sound")), ("displayMenu", Prefab<DisplayMenu>("Display")),
                ("disclaimerPrefab", Prefab<RectTransform>("Disclaimer")), ("parentalAreaPrefab", Prefab<RectTransform>("Parental")),
                ("creditsPrefab", Prefab<RectTransform>("Credits")));
            var content = Get<RectTransform>(menu, "content");
            // A content offset of 100 marks the hidden position; the test expects it to slide to 0
            // when the menu opens and back to 100 when it closes.
            content.anchoredPosition = new Vector2(0, 100);
            // One tick lets the freshly built menu settle into its closed state before the first
            // check.
            Host.Tick();
            False(Shown(menu));
            menu.Toggle();
            Host.Run(0.5f);
            Equal((true, 0f), (Shown(menu), content.anchoredPosition.y));
            menu.Toggle();
            // Waits slightly longer than the opening run, so the closing slide has finished before
            // the position and visibility are read.
            Host.Run(0.55f);
            Equal((false, 100f), (Shown(menu), content.anchoredPosition.y));

            menu.ShowSoundMenu();
            menu.ShowDisplayMenu();
            menu.ShowDisclaimer();
            menu.ShowParentalArea();
            menu.ShowCredits();
            // Unity names instantiated prefabs with a "(Clone)" suffix, so finding each name shows
            // that the matching Show call created its screen.
            foreach (var screen in new[] { "Sound", "Display", "Disclaimer", "Parental", "Credits" })
                NotNull(GameObject.Find(screen + "(Clone)"));
        }

        [Fact]
        public void SoundMenuMutesMasterOnlyWhenBothMuted()
        {
            // Music starts at -80 before the menu is built, so the music slider comes up off while
            // the speech slider comes up on.
            _mixer.SetFloat("VolumeMusic", -80);
            var menu = Build<SoundMenu>(m =>
            {
                // Routes each slider's bool event to the menu's handler, as the prefab's own
                // wiring would; without this, clicking a slider would not reach the menu.
                Get<UnityEvent<bool>>(Get<UISlider>(m, "speechSlider"), "_onValueChanged").AddListener(m.OnSpeechButton);
                Get<UnityEvent<bool>>(Get<UISlider>(m, "musicSlider"), "_onValueChanged").AddListener(m.OnMusicButton);
            }, ("mixer", _mixer));
            Host.Tick();
            UISlider speech = Get<UISlider>(menu, "speechSlider"), music = Get<UISlider>(menu, "musicSlider");
            True(Shown(speech, "_onVisual") && !Shown(music, "_onVisual"));
            (float, float, bool) After(UISlider slider, string volume, string key)
            {
                Click(slider);
                _mixer.GetFloat(volume, out var value);
                _mixer.GetFloat("VolumeMaster", out var master);
                return (value, master, PlayerPrefs.HasKey(key));
            }
            // Muting speech alone leaves master at 0, even though the music volume is already -80,
            // and sets SPEECH_MUTE.
            Equal((-80f, 0f, true), After(speech, "VolumeSpeech", "SPEECH_MUTE"));
            // Unmuting music raises it to 0 and removes MUSIC_MUTE.
            Equal((0f, 0f, false), After(music, "VolumeMusic", "MUSIC_MUTE"));
            // Muting music while speech is muted drops master to -80 as well.
            Equal((-80f, -80f, true), After(music, "VolumeMusic", "MUSIC_MUTE"));
            // Unmuting speech restores both speech and master to 0 and clears its key.
            Equal((0f, 0f, false), After(speech, "VolumeSpeech", "SPEECH_MUTE"));
        }

        [Fact]
        public void DisplayMenuListsAndSetsResolutionAndMode()
        {
            // At 1280x720 the current resolution is the second entry of the list checked below,
            // hence the expected index 1.
            Host.SetScreen(1280, 720);
            var menu = Build<DisplayMenu>();
            TMP_Dropdown resolution = Get<TMP_Dropdown>(menu, "_dropdownResolution"), mode = Get<TMP_Dropdown>(menu, "_dropdownScreenMode");
            Equal("1024x768 1280x720 1366x768 1600x900 1920x1080", string.Join(" ", resolution.options.Select(o => o.text)));
            Equal((1, 1), (resolution.value, mode.value));
            // Setting the dropdown value fires its change event, so index 3 (1600x900) and mode 0
            // take effect at once, with fullScreen turned off.
            resolution.value = 3;
            mode.value = 0;
            Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        }

        [Fact]
        public void SettingsScreenDataConsoleAndEndScene()
        {
            var tutorial = Episode("E0");
            var console = Prefab<DebugLogManager>("Console");
            // A local factory, so the screen can be rebuilt later with the same tutorial episode
            // and console prefab.
            SettingsScreen Settings() => Build<SettingsScreen>(null, ("_tutorial", tutorial), ("developerConsolePrefab", console));
            var settings = Settings();
            // `DebugLogManager.Instance` is a Unity object, so it converts to false while no
            // console exists.
            False(Shown(settings) || DebugLogManager.Instance);
            settings.CompleteTutorial();
            settings.UnlockAllMinigames();
            True(SaveGame.HasCompletedEpisode(tutorial) && SaveGame.HasUnlockedMinigame("fakenewschat"));
            settings.ClearAllData();
            // After clearing, the tutorial is no longer completed and the "1x1" minigame is not
            // unlocked.
            False(SaveGame.HasCompletedEpisode(tutorial) || SaveGame.HasUnlockedMinigame("1x1"));

            settings.ToggleConsole();
            // The console object is destroyed and a new SettingsScreen is built; the console
            // exists again afterwards, so the toggled-on state outlives both objects.
            Object.Destroy(DebugLogManager.Instance.gameObject);
            Host.Tick();
            settings = Settings();
            NotNull(DebugLogManager.Instance);
            // The second toggle removes the console instance and the DEVELOPER_CONSOLE key, as the
            // final check shows.
            settings.ToggleConsole();
            settings.LoadEndScene();
            Host.Tick();
            False(DebugLogManager.Instance || PlayerPrefs.HasKey("DEVELOPER_CONSOLE"));
            // "End" is one of the scenes the base constructor registers, so it can be loaded here.
            Equal("End", Scene);
        }

        [Theory]
        [InlineData(false, "1234")]
        [InlineData(true, "4711")]
        public void PasswordInputChecksDigitsAgainstLocalizedOrFallback(bool localized, string password)
        {
            // Without a localized key the fallback "1234" is used and a warning is logged. With a
            // key, the term " 4711 " has surrounding spaces, yet typing "4711" must still count as
            // correct.
            var input = Build<PasswordInput>(null, ("_fallbackPassword", "1234"), ("_passwordKey", localized ? Term(" 4711 ") : null));
            int correct = 0, incorrect = 0;
            input.PasswordCorrect += () => correct++;
            input.PasswordIncorrect += () => incorrect++;
            var error = Get<TextMeshProUGUI>(input, "_errorMessage");
            // The error text starts hidden in both cases, and the fallback warning appears only
            // when no key is given.
            Equal((!localized, false), (Logged(LogType.Warning, "Using fallback password"), error.enabled));
            Type(input, "99");
            // A wrong entry raises `PasswordIncorrect` once, shows the error and empties the input
            // field.
            Equal((0, 1, true, ""), (correct, incorrect, error.enabled, Get<TMP_InputField>(input, "_inputField").text));
            Type(input, password);
            Equal((1, 1), (correct, incorrect));
        }

        [Fact]
        public void TeacherAreaUnlocksOnPasswordAndPlaysClampedMinigames()
        {
            var area = Prefab<TeacherArea>("Teacher", ("_minigameEmail", new MinigameCanvas[] { Minigame("Mail 1"), Minigame("Mail 2") }),
                ("_minigameCopyright", new MinigameCanvas[] { Minigame("Copyright") }));
            // The fallback password is set on the prefab's input before instantiation, so the
            // clone that `ShowTeacherArea` creates carries it.
            Host.Set(Get<PasswordInput>(area, "_passwordInput"), "_fallbackPassword", "1234");
            Build<ParentalArea>(null, ("teacherAreaPrefab", area.transform)).ShowTeacherArea();
            var teacher = Object.FindObjectOfType<TeacherArea>();
            False(Shown(teacher, "_passwordLockedContent"));
            Type(Get<PasswordInput>(teacher, "_passwordInput"), "1234");
            // A correct password reveals the locked content and hides the password input.
            True(Shown(teacher, "_passwordLockedContent") && !Shown(teacher, "_passwordInput"));

            // Index 5 is past the end of the two-entry list, and the last entry, "Mail 2", is the
            // one played.
            teacher.PlayMinigameEmail(5);
            var game = Object.FindObjectOfType<MinigameDummy>();
            Equal((false, "Mail 2(Clone)"), (Shown(teacher), game.name));
            game.Close();
            Host.Tick();
            // Closing the minigame destroys it on the next tick and shows the teacher area again,
            // still unlocked.
            True(Shown(teacher) && Shown(teacher, "_passwordLockedContent") && !game);
            teacher.PlayMinigameCopyright(0);
            Equal("Copyright(Clone)", Object.FindObjectOfType<MinigameDummy>().name);
        }

        [Fact]
        public void MinigameMenuShowsLockedEpisodeOrPlaysAVariantUntilClosed()
        {
            // Only the dummy's ID is unlocked, so the Dummy button is available and the Poster
            // button stays locked.
            SaveGame.UnlockMinigame(MinigameDummy.ID);
            var variant = Prefab<MinigameUIVariantButton>("Variant");
            // Click sends a pointer click, which the added Button handles for each variant button.
            variant.gameObject.AddComponent<Button>();
            var menu = Build<MinigameScreen>(s =>
            {
                // The "{varNr}" placeholder is filled with the variant's number, giving "Variant
                // 1" and "Variant 2".
                Set(Get<MinigameUIVariantsScreen>(s, "variantsScreen"), ("variantButtonPrefab", variant), ("variantsText", Term("Variant {varNr}")), ("originalText", Term("Original")));
                // Two buttons share the same two variants: the first plays the dummy, the second
                // the locked poster.
                foreach (var game in new MinigameCanvas[] { Minigame("Dummy", Term("Dummy title")), Prefab<MinigamePoster>("Poster") })
                    Wire(Add<MinigameUIButton>(s), ("minigame", game), ("variants", new MinigameCanvas[] { Minigame("Variant A"), Minigame("Variant B") }),
                        ("shortTitle", Term("Dummy")), ("episode", Term("Episode 2")), ("lockedString", Term("Locked")));
            }, ("lockedMinigameSubtitle", Term("Play {episode} first")));
            // `true` includes inactive children, since the screen is still hidden at this point.
            var buttons = menu.GetComponentsInChildren<MinigameUIButton>(true);
            var variants = Get<MinigameUIVariantsScreen>(menu, "variantsScreen");
            False(Shown(menu));
            menu.Show();
            Equal(("Dummy", "Locked", false), (Text(buttons[0], "title"), Text(buttons[1], "title"), Shown(variants)));
            buttons[1].ButtonClicked();
            // A locked button opens the locked screen instead of the variants, with "{episode}"
            // replaced by that button's episode term.
            Equal((true, false, "Play Episode 2 first"), (Shown(menu, "lockedScreen"), Shown(variants), Text(Get<MinigameUILockedScreen>(menu, "lockedScreen"), "textField")));

            buttons[0].ButtonClicked();
            // Clicking twice still yields exactly three choices, so a repeated click does not add
            // duplicate variant buttons.
            buttons[0].ButtonClicked();
            Host.Tick();
            var choices = variants.GetComponentsInChildren<MinigameUIVariantButton>();
            Equal((true, "Dummy title"), (Shown(variants), Text(variants, "title")));
            Equal(new[] { "Original", "Variant 1", "Variant 2" }, choices.Select(b => Text(b, "buttonText")));
            // Choice 2 is "Variant 2", which plays the prefab "Variant B"; while it runs, the menu
            // and the variants screen are hidden.
            Click(choices[2]);
            var played = Object.FindObjectOfType<MinigameDummy>();
            Equal(("Variant B(Clone)", false, false), (played.name, Shown(menu), Shown(variants)));
            played.Close();
            Host.Tick();
            True(Shown(menu) && !played);
        }
    }
}
