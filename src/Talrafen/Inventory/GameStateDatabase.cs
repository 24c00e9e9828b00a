/*
 * A ScriptableObject holds serialized lists of each kind of game state object and turns them into
 * dictionaries keyed by string ID. It does this on OnEnable, or again in Create after the lists
 * are assigned. Each GameStateLookup<T> interface is implemented explicitly to resolve a saved ID
 * back to its object, or to null when the ID is unknown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Talrafen.GameState;
using Talrafen.Mediabrowser;

namespace Talrafen.Inventory
{
    public class GameStateDatabase : ScriptableObject, GameStateLookup<GameStateItem>,GameStateLookup<GameStateQuest>,GameStateLookup<GameStateBool>,GameStateLookup<GameStateInt>,GameStateLookup<GameStateEnum>,GameStateLookup<GameStateCharacter>,GameStateLookup<GameStateMediaBrowser>
    {
        
        
        /// <summary>
        /// These serialized lists are hidden in the inspector and are the only source the lookup
        /// dictionaries are built from.
        /// </summary>
        [HideInInspector]
        [SerializeField] private List<GameStateItem> _items;
        
        [HideInInspector]
        [SerializeField] private List<GameStateQuest> _quests;
        
        [HideInInspector]
        [SerializeField] private List<GameStateInt> _integers;

        [HideInInspector]
       [SerializeField] private List<GameStateBool> _booleans;
        
        [HideInInspector]
        [SerializeField] private List<GameStateEnum> _enumerations;
        
        [HideInInspector]
        [SerializeField] private List<GameStateCharacter> _characters;

        [HideInInspector]
        [SerializeField] private List<GameStateMediaBrowser> _mediaBrowserEntries;

        /// <summary>
        /// The dictionaries are not serialized and stay null until Convert runs. Every Lookup
        /// dereferences them, so Convert must run before any lookup.
        /// </summary>
        private Dictionary<string, GameStateItem> _itemDict;
        private Dictionary<string, GameStateQuest> _questsDict;
        private Dictionary<string, GameStateInt> _intDict;
        private Dictionary<string, GameStateBool> _boolDict;
        private Dictionary<string, GameStateEnum> _enumDict;
        private Dictionary<string, GameStateCharacter> _characterDict;
        
        private Dictionary<string, GameStateMediaBrowser> _mediaBrowserEntriesDict;


        /// <summary>
        /// Unity calls OnEnable when the asset is loaded or created, so an asset loaded from disk
        /// can answer lookups without Create being called.
        /// </summary>
        void OnEnable()
        {
            Convert();
        }

        void Convert()
        {
            _itemDict = ListToDict(_items);
            _questsDict = ListToDict(_quests);
            _intDict = ListToDict(_integers);
            _boolDict = ListToDict(_booleans);
            _enumDict = ListToDict(_enumerations);
            _characterDict = ListToDict(_characters);
            _mediaBrowserEntriesDict = ListToDict(_mediaBrowserEntries);
        }

        /// <summary>
        /// A null or empty list gives an empty dictionary, so lookups for that kind simply miss.
        /// Dictionary.Add throws ArgumentException on a repeated ID, so two items both with ID
        /// "door" stop the build at the second one. A null list element throws when its ID is read.
        /// </summary>
        static Dictionary<string, TType> ListToDict<TType>(List<TType> list) where TType : GameStateObject
        {
            if (list == null || list.Count == 0)
            {
                return new Dictionary<string, TType>();
            }

            var count = list.Count;
            var dict = new Dictionary<string, TType>(count);
            for (var i = 0; i < count; i++)
            {
                dict.Add(list[i].ID, list[i]);
            }
            return dict;
        }

        /// <summary>
        /// This builds a database in memory. The lists are stored by reference, so later edits to
        /// them do not reach the dictionaries until Convert runs again.
        /// </summary>
        internal static GameStateDatabase Create(List<GameStateItem> items,
            List<GameStateQuest> quests,
            List<GameStateBool> booleans,
            List<GameStateInt> integers,
            List<GameStateEnum> enumerations,
            List<GameStateCharacter> characters,
            List<GameStateMediaBrowser> mediaBrowserEntries
        )
        {
            // CreateInstance already runs OnEnable while every list is still null, which produces
            // empty dictionaries; the Convert call below replaces them once the lists are
            // assigned.
            var database = CreateInstance<GameStateDatabase>();

            database._items = items;
            database._quests = quests;
            database._booleans = booleans;
            database._integers = integers;
            database._enumerations = enumerations;
            database._characters = characters;
            database._mediaBrowserEntries = mediaBrowserEntries;
            database.Convert();
            
            return database;
        }
        
        /// <summary>
        /// Each explicit implementation is reachable only through a GameStateLookup&lt;T&gt;
        /// reference and returns the stored object or null. A null id makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        GameStateItem GameStateLookup<GameStateItem>.Lookup(string id)
        {
            if (!_itemDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }

        GameStateQuest GameStateLookup<GameStateQuest>.Lookup(string id)
        {
            if (!_questsDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }

        GameStateBool GameStateLookup<GameStateBool>.Lookup(string id)
        {
            if (!_boolDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }

        GameStateInt GameStateLookup<GameStateInt>.Lookup(string id)
        {
            if (!_intDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }

        GameStateEnum GameStateLookup<GameStateEnum>.Lookup(string id)
        {
            if (!_enumDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }

        GameStateCharacter GameStateLookup<GameStateCharacter>.Lookup(string id)
        {
            if (!_characterDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }

        GameStateMediaBrowser GameStateLookup<GameStateMediaBrowser>.Lookup(string id)
        {
            if (!_mediaBrowserEntriesDict.TryGetValue(id, out var item))
            {
                return null;
            }

            return item;
        }
    }
}
