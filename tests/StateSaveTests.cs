/*
 * Covers the save-game layer. Per-episode saves are stored as JSON in PlayerPrefs under SAVEGAME_
 * plus the episode id, and episodes are started and resumed through a scene and a hotspot. Global
 * data is kept under SAVEGAME_DATA for completed episodes, achievements and minigame unlocks. The
 * file also covers version migration and a save, clear and restore round trip over every kind of
 * state. Most tests build a small episode with a street scene, a park scene holding one hotspot,
 * and a database resource listing the shared flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Talrafen.Achievements;
using Talrafen.Achievements.Gameplay;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Inventory;
using Talrafen.Navigation;
using Talrafen.SceneManagement;
using Talrafen.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Talrafen.Savegame.SaveGame;
using Media = Talrafen.Mediabrowser.GameStateMediaBrowser;
using Quests = Talrafen.GameState.GameStateQuest;
using GS = Talrafen.GameState.GameState;

namespace Talrafen.Tests
{
    public class StateSaveTests : StateTest
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets a fresh flag asset.
        /// </summary>
        private readonly GameStateBool _flag = Asset<GameStateBool>("flag");

        private EpisodeDefinition Episode()
        {
            // Only the park scene builds content: the bench hotspot.
            Host.Scene("E1_Street", () => { });
            Host.Scene("E1_Park", () => Spot("bench"));
            // The database is registered as the GameStateDatabase resource, and the resume test
            // shows the flag coming back with it.
            Host.Resource("GameStateDatabase", Host.Asset<GameStateDatabase>("db", ("_booleans", new List<GameStateBool> { _flag })));
            // The start scene's name Street resolves to the E1_Street scene, as the start test
            // shows, and "start" is the entry hotspot.
            return Asset<EpisodeDefinition>("E1", ("startScene", Host.Asset<SceneIndex>("street", ("_sceneName", "Street"))),
                ("startHotspotID", Asset<HotspotID>("start")));
        }

        [Fact]
        public void SaveStoresHotspotAndSceneAndResumeRestoresThem()
        {
            var episode = Episode();
            Host.Load("E1_Park");
            // Teleporting to the bench sets the hotspot that the save records.
            HotspotManager.TeleportTo(HotspotManager.GetHotspot("bench"));
            EpisodeManager.BeginEpisode(episode);
            GameStateBool.Set(_flag, true);
            // No save exists until Save is called. After that it sits under SAVEGAME_E1 with the
            // hotspot id and the full scene asset path.
            Assert.False(HasSaveGameForEpisode(episode));
            Save();
            Assert.True(HasSaveGameForEpisode(episode));
            var save = JObject.Parse(PlayerPrefs.GetString("SAVEGAME_E1"));
            Assert.Equal(("bench", "Assets/Scenes/E1_Park.unity"), ((string)save["Aux_hotspot"], (string)save["Aux_scene"]));

            // Moving to the street and clearing state means resume itself must bring back the flag
            // and the park scene and queue the bench as entry hotspot.
            Host.Load("E1_Street");
            GS.Clear();
            ResumeEpisode(episode);
            Host.Tick();
            Assert.True(GameStateBool.Get(_flag));
            Assert.Equal(("E1_Park", "bench"), (SceneManager.GetActiveScene().name, EntryHotspot.GetAndClearID()));
        }

        [Fact]
        public void StartEpisodeClearsStateAndLoadsTheStartScene()
        {
            var hero = Asset<GameStateCharacter>("hero");
            GameStateBool.Set(_flag, true);
            // Starting clears the flag set earlier, sets the chosen character, loads the start
            // scene and queues the start hotspot.
            StartEpisode(Episode(), hero);
            Host.Tick();
            Assert.False(GameStateBool.Get(_flag));
            Assert.Same(hero, GameStateCharacter.Character);
            Assert.Equal(("E1", "E1_Street", "start"), (EpisodeManager.CurrentEpisode.Id, SceneManager.GetActiveScene().name, EntryHotspot.GetAndClearID()));
        }

        /// <summary>
        /// Each case leaves out one of the two auxiliary keys. Resume logs the matching error and
        /// loads no scene, so the active scene name stays empty.
        /// </summary>
        [Theory]
        [InlineData("{\"Aux_hotspot\":\"bench\"}", "Missing SceneName in Save!")]
        [InlineData("{\"Aux_scene\":\"E1_Park\"}", "Missing HotspotID in Save!")]
        public void ResumeWithoutSceneOrHotspotLogsAnError(string save, string error)
        {
            var episode = Episode();
            PlayerPrefs.SetString("SAVEGAME_E1", save);
            ResumeEpisode(episode);
            Host.Tick();
            Assert.True(Logged(LogType.Error, error));
            Assert.Equal("", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CompletedQuestsAndEpisodesAreRecorded()
        {
            var episode = Episode();
            // The completed-quest count is read from the episode save text, so that text is
            // written here directly.
            Quests.CompleteQuest(Quest("main", ("kind", Quests.QuestKind.MAIN)));
            PlayerPrefs.SetString("SAVEGAME_E1", GS.Save());
            Assert.Equal(1, GetCompletedQuests(episode));
            Assert.False(HasCompletedEpisode(episode));

            // Completing the episode records it in SAVEGAME_DATA and deletes the episode save.
            CompleteEpisode(episode);
            Assert.True(HasCompletedEpisode(episode));
            Assert.False(HasSaveGameForEpisode(episode));
            Assert.Contains("\"CompletedEpisodes\":[\"E1\"]", PlayerPrefs.GetString("SAVEGAME_DATA"));
        }

        [Fact]
        public void AchievementsAreGrantedOnceCountedAndFollowed()
        {
            var first = Asset<Achievement>("first");
            var shown = Build<AchievementSetGameObjectVisible>(("achievement", first));
            var textures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
            var before = Build<AchievementChangeTexture>(("textures", textures));
            Assert.False(shown.gameObject.activeSelf);

            // Granting the same achievement twice counts once. HasAllAchievements only turns true
            // after the third distinct achievement.
            GrantAchievement(first);
            GrantAchievement(first);
            Assert.Equal((1, true, false), (AchievementCount(), shown.gameObject.activeSelf, HasAllAchievements()));
            GrantAchievement(Asset<Achievement>("second"));
            GrantAchievement(Asset<Achievement>("third"));
            Assert.True(HasAllAchievements());
            // This changer is built once all achievements are held and shows texture 1. Unity
            // objects test false once destroyed, so after the tick the earlier changer still
            // exists and this one is gone.
            var after = Build<AchievementChangeTexture>(("textures", textures));
            Assert.Same(textures[1], after.GetComponent<MeshRenderer>().material.mainTexture);
            Host.Tick();
            Assert.True(before);
            Assert.False(after);

            // Deleting achievements resets the count to 0 and hides the follower again.
            DeleteAllAchievements();
            Assert.Equal((0, false), (AchievementCount(), shown.gameObject.activeSelf));
        }

        [Fact]
        public void MinigameUnlocksPersistUntilAllDataIsCleared()
        {
            // The unlock lives in SAVEGAME_DATA. Writing its text back after ClearAllData restores
            // the unlock, and a second clear removes the key.
            UnlockMinigame("memory");
            var stored = PlayerPrefs.GetString("SAVEGAME_DATA");
            ClearAllData();
            PlayerPrefs.SetString("SAVEGAME_DATA", stored);
            Assert.True(HasUnlockedMinigame("memory"));

            ClearAllData();
            Assert.False(HasUnlockedMinigame("memory"));
            Assert.False(PlayerPrefs.HasKey("SAVEGAME_DATA"));
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void MigrateFromVersionZeroClearsAllAndFromOneDropsOldSaves(bool versionOne, bool keepsData)
        {
            // Trace: with no stored version, migration clears the global data too. With version 1
            // the global data stays. In both cases the episode save is dropped and the version
            // becomes 2.
            if (versionOne)
                PlayerPrefs.SetInt("LAST_PLAYED_VERSION", 1);
            PlayerPrefs.SetString("SAVEGAME_DATA", "{\"UnlockedMinigames\":[\"memory\"]}");
            PlayerPrefs.SetString("SAVEGAME_E2", "old");
            Migrate();
            Assert.Equal(keepsData, HasUnlockedMinigame("memory"));
            Assert.False(PlayerPrefs.HasKey("SAVEGAME_E2"));
            Assert.Equal(2, PlayerPrefs.GetInt("LAST_PLAYED_VERSION"));
        }

        [Fact]
        public void RestoreAfterClearGivesEveryProviderBackAndTellsListeners()
        {
            var count = Asset<GameStateInt>("count");
            var mood = Asset<GameStateEnum>("mood", ("Values", new[] { "calm", "sad", "angry" }));
            var key = Item("key");
            var sub = Quest("sub");
            var main = Quest("main", ("subQuests", new[] { sub }));
            var side = Quest("side", ("kind", Quests.QuestKind.SIDE));
            var hero = Asset<GameStateCharacter>("hero");
            var poster = Asset<Media>("poster");
            // Quest gone is registered but never touched. Its saved entry is set to null below,
            // and Restore still succeeds.
            var database = Host.Asset<GameStateDatabase>("db", ("_booleans", new List<GameStateBool> { _flag }),
                ("_integers", new List<GameStateInt> { count }), ("_enumerations", new List<GameStateEnum> { mood }),
                ("_items", new List<GameStateItem> { key }), ("_quests", new List<Quests> { sub, main, side, Quest("gone") }),
                ("_characters", new List<GameStateCharacter> { hero }), ("_mediaBrowserEntries", new List<Media> { poster }));
            GameStateBool.Set(_flag, true);
            GameStateInt.Set(count, 7);
            GameStateEnum.Set(mood, 2);
            GameStateItem.Acquire(key);
            Quests.StartQuest(main);
            Quests.CompleteQuest(side);
            GameStateCharacter.SetCharacter(hero);
            Media.Set(poster, true);
            GameStateOnlyOnce.CheckAndSet("intro", "");
            GameStateAuxilaryState.Set("bench", "Assets/Scenes/E1_Park.unity");
            // Every provider writes its own top-level key into the save JSON.
            var save = JObject.Parse(GS.Save());
            Assert.All(new[] { "Bools", "Integers", "Enumerations", "OnlyOnce", "Character", "Items", "Quests", "MediaEntries", "Aux_hotspot", "Aux_scene" },
                name => Assert.NotNull(save[name]));
            // Chat is not written by any provider here. The final DeepEquals shows Restore keeps
            // it and Save writes it back.
            save["Chat"] = new JObject { ["step"] = 3 };
            var flagShown = Compare<GameStateChangeSetGameObjectVisible>(_flag, MathOperations.EQUAL, 1);
            var keyShown = Compare<GameStateChangeSetGameObjectVisible>(key, MathOperations.EQUAL, 1);
            Host.Tick();

            // Clear returns every value to its default and notifies listeners, hiding both
            // followers.
            GS.Clear();
            Assert.Equal((false, false), (flagShown.gameObject.activeSelf, keyShown.gameObject.activeSelf));
            Assert.Equal((0, 0, Quests.State.NotStarted, 0), (GS.Get(count), GS.Get(hero), Quests.Get(sub), Quests.CompletedSideQuests));
            var old = (JObject)save.DeepClone();
            old["Quests"]["gone"] = null;
            GS.Restore(old.ToString(), database);

            // GS.Get reads every variable kind as an int: flag 1, count 7, mood index 2, key count
            // 1, hero 1 as current character, poster 1 as acquired.
            Assert.Equal((1, 7, 2, 1, 1, 1), (GS.Get(_flag), GS.Get(count), GS.Get(mood), GS.Get(key), GS.Get(hero), GS.Get(poster)));
            // The restored main quest and its auto-started sub-quest are active again, and the
            // side-quest counter is back at 1.
            Assert.Equal((true, true, Quests.State.Completed, 1), (Quests.IsActive(main), Quests.IsActive(sub), Quests.Get(side), Quests.CompletedSideQuests));
            Assert.False(GameStateOnlyOnce.CheckAndSet("intro", ""));
            Assert.Equal((true, true), (flagShown.gameObject.activeSelf, keyShown.gameObject.activeSelf));
            Assert.True(JToken.DeepEquals(save, JObject.Parse(GS.Save())));
        }
    }
}
