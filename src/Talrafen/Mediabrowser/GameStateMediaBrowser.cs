/*
 * A media entry asset carries a thumbnail, an image and a media type, while each entry's Unseen
 * and Acquired flags live in a shared dictionary that a save provider named "MediaEntries"
 * persists. Set and MarkSeen create a status record lazily, starting unseen and not acquired. A
 * change to either flag notifies the media entry listeners with the entry and its status. The
 * query helpers scan that dictionary, and an entry counts as unseen only while it is also
 * acquired.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Talrafen.GameState;

namespace Talrafen.Mediabrowser
{
    [CreateAssetMenu(menuName="WWW/GameState/MediaBrowserData")]
    public class GameStateMediaBrowser : GameStateObject
    {
        public enum Type
        {
            IMAGE,
            INTERNET,
            POSTER,
            MAP,
            VIDEO
        }

        [SerializeField]
        private Sprite thumbnailImage;
        
        [SerializeField]
        private Sprite image;

        

        [SerializeField]
        private Type type;

        public Sprite ThumbnailImage => thumbnailImage;
        public Sprite Image => image;

        public Type MediaType => type;

        

        internal class SaveData : GameStateProviderDictionary<GameStateMediaBrowser, Status> 
        {
            internal SaveData() : base("MediaEntries")
            { }   
        }

        /// <summary>
        /// Status is a mutable reference type: the dictionary holds the same instance that Set and
        /// MarkSeen modify and that listeners receive, so editing it through GetAll or in a
        /// listener changes the stored state directly.
        /// </summary>
        public class Status
        {
            public bool Unseen;
            public bool Acquired;
        }

        private static Status GetOrCreateState(GameStateMediaBrowser variable)
        {
            Status status;
            if (!GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary.TryGetValue(variable, out status)) {
                status = new Status {Unseen = true, Acquired = false};
                GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary[variable] = status;
            }
            return status;
        }

        public static void Set(GameStateMediaBrowser mediaBrowserEntry, bool value)
        {
            var status = GetOrCreateState(mediaBrowserEntry);
            // Setting the value it already has returns early, so listeners hear only real changes.
            // For example, Set(entry, false) on a new entry creates its record but sends no
            // notification.
            if (status.Acquired == value)
            {
                return;
            }
            status.Acquired = value;
            GameStateMediaEntryChangeListeners.Notify(mediaBrowserEntry, status);
        }
        
        public static void MarkSeen(GameStateMediaBrowser mediaBrowserEntry) {
            var status = GetOrCreateState(mediaBrowserEntry);
            // Only an acquired, still-unseen entry is marked. Marking an unacquired entry leaves
            // it unseen, so it counts as unseen once it is acquired.
            if (!status.Unseen || !status.Acquired) {
                return;
            }
            status.Unseen = false;
            GameStateMediaEntryChangeListeners.Notify(mediaBrowserEntry, status);
        }

        /// <summary>
        /// Unlike Set, this creates no record: a missing entry simply returns false.
        /// </summary>
        public static bool Get(GameStateMediaBrowser variable)
        {
            if (!GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary.TryGetValue(
                    variable,
                    out var entry
                )
                ) return false;
            return entry.Acquired;
        }

        public static IReadOnlyDictionary<GameStateMediaBrowser, Status> GetAll() => GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary;

        
        public static bool HasEntries() => GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary.Count > 0;

        public static bool HasUnseenOfType(Type type) {
            foreach (var kvp in GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary) {
                if (kvp.Key.MediaType == type && kvp.Value.Unseen && kvp.Value.Acquired) {
                    return true;
                }
            }
            return false;
        }

        public static bool HasUnseen() {
            foreach (var kvp in GameStateProviderDictionary<GameStateMediaBrowser, Status>._dictionary) {
                if (kvp.Value.Unseen && kvp.Value.Acquired) {
                    return true;
                }
            }
            return false;
        }
    }
}
