/*
 * Keeps game progress in PlayerPrefs in two stores: one save string per episode, holding the
 * serialized game state plus the scene path and hotspot to resume at, and one shared JSON record
 * of completed episodes, achievements and unlocked minigames. The shared record is read into a
 * static cache on first use by any query or change, and each change writes the whole record back
 * at once. Resuming clears the game state, restores it from the episode string and loads the scene
 * that the restore returns. Migrate compares a stored version stamp with CURRENT_VERSION, deletes
 * outdated data step by step, then writes the current stamp.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Talrafen.Achievements;
using Talrafen.Achievements.Gameplay;
using Talrafen.Episodes;
using Talrafen.GameState;
using Talrafen.Inventory;
using Talrafen.Navigation;
using Talrafen.SceneManagement;

namespace Talrafen.Savegame
{
    public static class SaveGame
    {
        /// <summary>
        /// Newtonsoft serializes this by its public field names, and each list holds ids. The
        /// initializers give a fresh record empty lists rather than nulls.
        /// </summary>
        public class SaveData
        {
            public List<string> CompletedEpisodes = new List<string>();
            public List<string> Achievements = new List<string>();
            public List<string> UnlockedMinigames = new List<string>();
        }
        
        private const string SAVEDATA_PREF = "SAVEGAME_DATA";
        /// <summary>
        /// Stays null until the first access loads it, and ClearAllData sets it back to null so the
        /// next access reloads from prefs.
        /// </summary>
        private static SaveData _saveData;

        /// <summary>
        /// Migrate counts up to this value, and GetLastVersion returns it for an install that has
        /// no shared record.
        /// </summary>
        private const int CURRENT_VERSION = 2;
        // Version 0:
        //      It was a int. But defaulted to 0 anyways
        // Version 1:
        //      Save Names changed
        //      Savegame now contains a string, not raw bytes
        // Version 2:
        //      No save names anymore
        //      Information about subquest is saved in meta
        private const string LAST_VERSION_PREF = "LAST_PLAYED_VERSION";

        /// <summary>
        /// The scene path and the current hotspot's SaveID are put into the auxiliary state before
        /// GameState.Save serializes, so that LoadEpisode can read them back from the same string.
        /// </summary>
        public static void Save()
        {
            string scene = SceneManager.GetActiveScene().path;
            GameStateAuxilaryState.Set(HotspotManager.CurrentHotspot.SaveID, scene);
            string saveString = GameState.GameState.Save();
            // The key comes from the running episode, so an episode with id "E1" is written under
            // "SAVEGAME_E1" and overwrites any earlier save of that episode.
            PlayerPrefs.SetString(GetEpisodePlayerPref(EpisodeManager.CurrentEpisode), saveString);
            PlayerPrefs.Save();
        }

        public static bool HasSaveGameForEpisode(EpisodeDefinition def)
        {
            return PlayerPrefs.HasKey(GetEpisodePlayerPref(def));
        }

        /// <summary>
        /// Game state is cleared after the episode begins and before the character is set, so the
        /// new run starts from the start hotspot with only the chosen character.
        /// </summary>
        public static void StartEpisode(EpisodeDefinition def, GameStateCharacter character)
        {
            Debug.Log("Starting new game!");
            EpisodeManager.BeginEpisode(def);
            GameState.GameState.Clear();
            GameStateCharacter.SetCharacter(character);
            
            // Start clean
            EntryHotspot.SetId(def.StartHotspotID);
            // The scene name joins the episode id and the start scene, e.g. id "E1" and scene name
            // "Intro" give "E1_Intro".
            SceneManagement.SceneManagement.LoadSceneDirect($"{def.Id}_{def.StartScene.ToSceneName()}");
        }

        public static void ResumeEpisode(EpisodeDefinition def)
        {
            Debug.Log("Restoring game");
            EpisodeManager.BeginEpisode(def);
            GameState.GameState.Clear();
            SceneManagement.SceneManagement.LoadSceneDirect(LoadEpisode(PlayerPrefs.GetString(GetEpisodePlayerPref(def))));
        }

        /// <summary>
        /// Restores the state with the GameStateDatabase from Resources, then reads back the scene
        /// and hotspot that Save wrote. If either is empty it logs and returns null, and the
        /// restored state stays in place.
        /// </summary>
        public static string LoadEpisode(string save)
        {
            GameState.GameState.Restore(save, Resources.Load<GameStateDatabase>("GameStateDatabase"));

            string sceneName = GameStateAuxilaryState.GetSceneName();
            string hotspot = GameStateAuxilaryState.GetHotspot();
            
            if(string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError("Missing SceneName in Save!");
                return null;
            }
            
            if (string.IsNullOrEmpty(hotspot))
            {
                Debug.LogError("Missing HotspotID in Save!");
                return null;
            }
            
            // This makes sure the player arrives at the right spot
            // By their own merit
            EntryHotspot.SetId(hotspot);

            return sceneName;
        }

        /// <summary>
        /// Removes only this episode's save string, leaving the shared record as it is. It does not
        /// call PlayerPrefs.Save itself.
        /// </summary>
        public static void ClearEpisode(EpisodeDefinition def)
        {
            PlayerPrefs.DeleteKey(GetEpisodePlayerPref(def));
        }

        public static bool HasCompletedEpisode(EpisodeDefinition def)
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }

            return _saveData.CompletedEpisodes.Contains(def.Id);
        }
        
        public static void CompleteEpisode(EpisodeDefinition def)
        {
            Debug.Log($"Marking Episode {def.Id} as completed!");
            
            if (_saveData == null)
            {
                LoadSaveData();
            }
            
            // The check keeps ids unique. Completing the same episode again still deletes its save
            // and rewrites the record, and SaveSaveData's PlayerPrefs.Save then flushes the
            // deletion too.
            if(!_saveData.CompletedEpisodes.Contains(def.Id))
                _saveData.CompletedEpisodes.Add(def.Id);
            ClearEpisode(def);
            SaveSaveData();
        }

        public static bool HasAchievement(Achievement achievement)
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }

            return _saveData.Achievements.Contains(achievement.ID);
        }

        public static int AchievementCount()
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }

            return _saveData.Achievements.Count;
        }
        
        public static bool HasAnyAchievements()
        {
            return AchievementCount() > 0;
        }
        
        public static void UnlockMinigame(string id)
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }

            if (!_saveData.UnlockedMinigames.Contains(id))
            {
                _saveData.UnlockedMinigames.Add(id);
                SaveSaveData();
            }
        }
        
        public static bool HasUnlockedMinigame(string id)
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }

            return _saveData.UnlockedMinigames.Contains(id);
        }

        
        /// <summary>
        /// Compares the count with a fixed 3, so any three distinct granted ids make this true.
        /// </summary>
        public static bool HasAllAchievements()
        {
            return AchievementCount() >= 3;
        }

        /// <summary>
        /// Listeners are told, and the record is written, only when the id is new, so a repeated
        /// grant does nothing.
        /// </summary>
        public static void GrantAchievement(Achievement achievement)
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }

            if (!_saveData.Achievements.Contains(achievement.ID))
            {
                _saveData.Achievements.Add(achievement.ID);
                AchievementListener.TriggerAchievementChanged();
                SaveSaveData();
            }
        }

        public static void DeleteAllAchievements()
        {
            if (_saveData == null)
            {
                LoadSaveData();
            }
            
            _saveData.Achievements.Clear();
            AchievementListener.TriggerAchievementChanged();
            SaveSaveData();
        }

        /// <summary>
        /// Unity returns an empty string for a missing key, so a first run gets a new empty record
        /// instead of a deserialized one.
        /// </summary>
        private static void LoadSaveData()
        {
            string data = PlayerPrefs.GetString(SAVEDATA_PREF);
            if (string.IsNullOrWhiteSpace(data))
            {
                _saveData = new SaveData();
            }
            else
            {
                _saveData = JsonConvert.DeserializeObject<SaveData>(data);
            }
        }

        private static void SaveSaveData()
        {
            PlayerPrefs.SetString(SAVEDATA_PREF, JsonConvert.SerializeObject(_saveData));
            PlayerPrefs.Save();
        }

        public static int GetCompletedQuests(EpisodeDefinition def)
        {
            return GameStateQuest.GetMetaInfoFromSave(PlayerPrefs.GetString(GetEpisodePlayerPref(def)));
        }

        private static string GetEpisodePlayerPref(EpisodeDefinition def)
        {
            return $"SAVEGAME_{def.Id}";
        }
        
        // --- Migration ---

        public static void ClearAllData()
        {
            // Dropping the cache keeps a stale record from being written back over the now-empty
            // prefs on the next save.
            _saveData = null;
            PlayerPrefs.DeleteAll();
        }
        
        /// <summary>
        /// -1 marks a stamp that was never written. Then an install with no shared record counts as
        /// new and current, while one with a record but no stamp counts as version 0.
        /// </summary>
        private static int GetLastVersion()
        {
            int version = PlayerPrefs.GetInt(LAST_VERSION_PREF, -1);

            // Known Version
            if (version != -1)
            {
                return version;
            }

            // Default Version
            if (!PlayerPrefs.HasKey(SAVEDATA_PREF))
            {
                return CURRENT_VERSION;
            }

            // No Version but existing save
            return 0;
        }

        private static void UpdateLastVersion()
        {
            PlayerPrefs.SetInt(LAST_VERSION_PREF, CURRENT_VERSION);
            PlayerPrefs.Save();
        }
        
        /// <summary>
        /// The steps run in sequence and each raises lastVersion, so a version 0 install clears
        /// everything and then runs the 1 -&gt; 2 step. Every path ends by writing CURRENT_VERSION.
        /// </summary>
        public static void Migrate()
        {
            int lastVersion = GetLastVersion();

            // Current version
            if(lastVersion == CURRENT_VERSION)
            {
                UpdateLastVersion();
                return;
            }

            // 0 -> 1
            if (lastVersion == 0)
            {
                // Deletes every PlayerPrefs key, including the shared record and all episode
                // saves.
                ClearAllData();
                lastVersion = 1;
                Debug.Log($"Migrated to Version {lastVersion}");
            }
            
            // 1 -> 2
            if (lastVersion == 1)
            {
                // Save is not backwards compartible anyways
                lastVersion = 2;
                // Episode save strings of version 1 are deleted by their fixed keys, and the
                // shared record is kept.
                PlayerPrefs.DeleteKey("SAVEGAME_E0");
                PlayerPrefs.DeleteKey("SAVEGAME_E1");
                PlayerPrefs.DeleteKey("SAVEGAME_E2");
                PlayerPrefs.DeleteKey("SAVEGAME_E3");
                Debug.Log($"Migrated to Version {lastVersion}");
            }
            
            UpdateLastVersion();
        }
    }
}
