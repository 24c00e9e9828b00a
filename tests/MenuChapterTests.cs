using System.Linq;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Savegame;
using Talrafen.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

namespace Talrafen.Tests
{
    /// <summary>
    /// Tests for the chapter menu: the chapter screen's list of episodes, each chapter button's
    /// state, the play, resume and restart flow, and character selection. Characters fills a
    /// CharacterScreen with two character buttons. Chapter builds such a screen plus one chapter
    /// button and inits the button with an episode and that screen. SaveProgress writes a savegame
    /// for an episode into PlayerPrefs and then clears the live game state, so that only the stored
    /// save carries the progress.
    /// </summary>
    public class MenuChapterTests : MenuTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own two episode
        /// definitions.
        /// </summary>
        private readonly EpisodeDefinition _e1 = Episode("E1"), _e2 = Episode("E2");
        /// <summary>
        /// Null until Characters runs as the build callback of a CharacterScreen, through Chapter
        /// or directly.
        /// </summary>
        private CharacterScreen _characterScreen;

        /// <summary>
        /// Wires the screen's private _buttons with Anna first and Ben second, each a
        /// CharacterButton on its own Button with a character asset. The asset carries a translated
        /// name, an info term and an 8x8 portrait. The tests rely on this order: Anna is
        /// preselected, and buttons[1] is Ben.
        /// </summary>
        private void Characters(CharacterScreen screen)
        {
            _characterScreen = screen;
            Host.Set(screen, "_buttons", new[] { "Anna", "Ben" }.Select(name => Wire(Add<Button>(screen).gameObject.AddComponent<CharacterButton>(), ("character",
                Host.Asset<GameStateCharacter>(name, ("id", name), ("characterName", Term(name)), ("info", Term(name + " info")), ("portrait", new Texture2D(8, 8)))))).ToArray());
        }

        /// <summary>
        /// comingSoon goes into the prefab field isLocked; with it set, the button shows comingSoon
        /// rather than locked. Init runs after one Host.Tick and gets the character screen that
        /// play and restart open.
        /// </summary>
        private ChapterButton Chapter(EpisodeDefinition episode, bool comingSoon = false)
        {
            Build<CharacterScreen>(Characters);
            var button = Build<ChapterButton>(null, ("isLocked", comingSoon), ("uiPromptPrefab", Prefab<UIPrompt>("Prompt")));
            Host.Tick();
            button.Init(episode, _characterScreen);
            return button;
        }

        /// <summary>
        /// Example: mainQuests 3 completes q0, q1 and q2, and the button later shows "3/4" and a
        /// fill of 0.75. The "door" state set to "E1_Room" is the scene a resumed game is expected
        /// to load.
        /// </summary>
        private static void SaveProgress(EpisodeDefinition episode, int mainQuests)
        {
            for (var i = 0; i < mainQuests; i++)
                GameStateQuest.CompleteQuest(Host.Asset<GameStateQuest>("q" + i, ("id", "q" + i), ("kind", GameStateQuest.QuestKind.MAIN)));
            GameStateAuxilaryState.Set("door", "E1_Room");
            PlayerPrefs.SetString("SAVEGAME_" + episode.Id, GameState.GameState.Save());
            GameState.GameState.Clear();
        }

        [Fact]
        public void ChapterScreenUnlocksOthersAfterChapterOne()
        {
            var screen = Build<ChapterScreen>(null, ("_episodes", Episodes(_e1, _e2)), ("_chapterButtonPrefab", Prefab<ChapterButton>("Chapter")));
            var buttons = screen.GetComponentsInChildren<ChapterButton>(true);
            // The buttons already exist with their names while the screen is still hidden;
            // GetComponentsInChildren(true) also finds inactive ones.
            Equal((false, "Episode E2"), (Shown(screen), Text(buttons[1], "chapterName")));
            screen.Show();
            True(Shown(screen) && Shown(buttons[0], "playButton") && Shown(buttons[1], "locked") && Get<Image>(buttons[1], "image").sprite == _e2.LockedIcon);
            SaveGame.CompleteEpisode(_e1);
            // The screen is shown a second time so that the buttons reflect the episode completed
            // in between: E2 goes from LockedIcon to Icon.
            screen.Show();
            True(Shown(buttons[1], "playButton") && !Shown(buttons[1], "locked") && Get<Image>(buttons[1], "image").sprite == _e2.Icon);

            var soon = Build<ChapterScreen>(null, ("_episodes", Episodes(_e2)), ("_chapterButtonPrefab", Prefab<ChapterButton>("Soon", ("isLocked", true))));
            soon.Show();
            var soonButton = soon.GetComponentInChildren<ChapterButton>();
            True(Shown(soonButton, "comingSoon") && !Shown(soonButton, "playButton"));
        }

        /// <summary>
        /// Restart and progress appear only once a save exists. The completed and coming-soon
        /// states hide the other parts of the button.
        /// </summary>
        [Fact]
        public void ChapterButtonStatesWithProgressOnlyWithSave()
        {
            var button = Chapter(_e1);
            button.SetState(ChapterButton.State.Unlocked);
            True(Shown(button, "playButton"));
            False(Shown(button, "restartButton") || Shown(button, "chapterProgress") || Shown(button, "completed"));
            SaveProgress(_e1, 3);
            // SetState is called again so that the button sees the save written after the first
            // call.
            button.SetState(ChapterButton.State.Unlocked);
            var progress = Get<ChapterProgress>(button, "chapterProgress");
            True(Shown(button, "restartButton") && Shown(progress));
            Equal(("3/4", 0.75f), (Text(progress, "progressText"), Get<Image>(progress, "progressForeground").fillAmount));

            SaveGame.CompleteEpisode(_e2);
            // A completed episode shows completed even when no character screen is given.
            button.Init(_e2, null);
            True(Shown(button, "completed"));
            var soon = Chapter(_e2, comingSoon: true);
            True(Shown(soon, "comingSoon"));
            False(Shown(soon, "completed") || Shown(soon, "buttons") || Shown(soon, "locked"));
        }

        /// <summary>
        /// Answering no to the restart prompt keeps the character screen hidden. Without a save,
        /// play opens the character screen; with a save, play resumes the game once.
        /// </summary>
        [Fact]
        public void PlayResumesOnceElseSelectsCharacterAndRestartAsks()
        {
            var button = Chapter(_e1);
            button.RestartButtonPressed();
            StartsWith("Do you really want to restart", Answer(false));
            False(Shown(_characterScreen));
            button.RestartButtonPressed();
            Answer(true);
            True(Shown(_characterScreen));
            _characterScreen.Hide();

            button.SetState(ChapterButton.State.Unlocked);
            var play = Get<Button>(button, "playButton");
            // PlayButtonPressed is attached by hand here so that Click on the button reaches it.
            play.onClick.AddListener(button.PlayButtonPressed);
            Click(play);
            True(Shown(_characterScreen));
            Host.Resource("GameStateDatabase", Host.Asset<Inventory.GameStateDatabase>("db"));
            SaveProgress(_e1, 0);
            // Play is clicked twice, but the Single check below needs exactly one "Restoring game"
            // log.
            Click(play);
            Click(play);
            Host.Tick();
            Equal(("E1_Room", _e1), (Scene, EpisodeManager.CurrentEpisode));
            Single(Host.Logs, log => log.message == "Restoring game");
        }

        /// <summary>
        /// The screen starts hidden. Showing it for an episode preselects the first character, a
        /// click moves the selection, and a double click on start begins only one new game.
        /// </summary>
        [Fact]
        public void CharacterScreenSelectsAndStartsOnce()
        {
            Build<CharacterScreen>(Characters);
            Host.Tick();
            False(Shown(_characterScreen));
            SaveProgress(_e1, 2);
            _characterScreen.Show(_e1);
            Host.Tick();
            var buttons = Get<CharacterButton[]>(_characterScreen, "_buttons");
            Equal("Anna", Text(_characterScreen, "_name"));
            True(Shown(buttons[0], "selection") && Shown(buttons[0], "model") && Get<Image>(buttons[0], "icon").sprite);

            Click(buttons[1]);
            Equal(("Ben", "Ben info"), (Text(_characterScreen, "_name"), Text(_characterScreen, "_longInfo")));
            True(Shown(buttons[1], "selection") && Shown(buttons[1], "model") && Shown(buttons[0], "background"));
            False(Shown(buttons[0], "selection") || Shown(buttons[0], "model") || Shown(buttons[1], "background"));
            var start = Get<Button>(_characterScreen, "_startButton");
            Click(start);
            Click(start);
            // Starting a new game leaves no save for E1, though SaveProgress wrote one.
            Equal((false, "Ben"), (SaveGame.HasSaveGameForEpisode(_e1), GameStateCharacter.Character.name));
            Single(Host.Logs, log => log.message == "Starting new game!");
            Host.Tick();
            Equal("E1_Room", Scene);
        }
    }
}
