/*
 * Keeps one save-data container per kind of game-state value and registers a single instance with
 * GameState the first time the class is used. Save has each container write into one shared JSON
 * object and returns it as compact text. Restore parses that text, hands the result to the
 * containers in the same order, and then notifies change listeners. Clear empties the containers
 * and notifies the same listeners. Get reads a variable as an int by checking its exact runtime
 * type.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Talrafen.Inventory;
using Talrafen.Mediabrowser;

namespace Talrafen.GameState.Application
{
    public class DefaultGameState : IGameState
    {
        /// <summary>
        /// Static, so every access to the class sees the same flag; Create checks it so that only
        /// one instance is registered.
        /// </summary>
        private static bool _registered;

        private readonly GameStateBool.SaveData _booleans;
        private readonly GameStateEnum.SaveData _enums;
        private readonly GameStateInt.SaveData _integers;
        private readonly GameStateOnlyOnce.SaveData _onlyOnce;
        private readonly GameStateCharacter.SaveData _character;
        private readonly GameStateItem.SaveData _items;
        private readonly GameStateQuest.SaveData _quests;
        private readonly Chat.GameStateChat.SaveData _chat;
        private readonly GameStateMediaBrowser.SaveData _mediaBrowser;
        private readonly GameStateAuxilaryState.SaveData _aux;

        /// <summary>
        /// Private, so instances can only come from Create.
        /// </summary>
        private DefaultGameState()
        {
            _booleans = new GameStateBool.SaveData();
            _enums = new GameStateEnum.SaveData();
            _integers = new GameStateInt.SaveData();
            _onlyOnce = new GameStateOnlyOnce.SaveData();
            _character = new GameStateCharacter.SaveData();
            _items = new GameStateItem.SaveData();
            _quests = new GameStateQuest.SaveData();
            _chat = new Chat.GameStateChat.SaveData();
            _mediaBrowser = new GameStateMediaBrowser.SaveData();
            _aux = new GameStateAuxilaryState.SaveData();
        }

        #region Initialize
        /// <summary>
        /// Runs the first time the type is used, so registration happens without an explicit call;
        /// a later explicit Create returns early because of the flag.
        /// </summary>
        static DefaultGameState()
        {
            Create();
        }

        public static void Create()
        {
            if (_registered) return;

            GameState.Register(new DefaultGameState());
            _registered = true;
        }
        #endregion

        #region Saving and Loading
        public string Save()
        {
            // All containers add their entries to this one object, and Formatting.None turns it
            // into a single line with no indentation.
            var save = new JObject();

            _booleans.Save(save);
            _enums.Save(save);
            _integers.Save(save);
            _onlyOnce.Save(save);
            _character.Save(save);
            _items.Save(save);
            _quests.Save(save);
            _chat.Save(save);
            _mediaBrowser.Save(save);
            _aux.Save(save);

            return save.ToString(Formatting.None);
        }
        
        public void Restore(string save, GameStateDatabase lookup)
        {
            // Malformed JSON makes Parse throw here, before any container has been restored.
            var obj = JObject.Parse(save);

            _booleans.Restore(obj, lookup);
            _enums.Restore(obj, lookup);
            _integers.Restore(obj, lookup);
            _onlyOnce.Restore(obj);
            _character.Restore(obj, lookup);
            _items.Restore(obj, lookup);
            _quests.Restore(obj, lookup);
            _chat.Restore(obj);
            _mediaBrowser.Restore(obj, lookup);
            _aux.Restore(obj);

            // Listeners are notified only after every container has been restored, so they never
            // see a partly loaded state.
            GameStatePrimitiveChangeListeners.Notify();
            GameStateItemChangeListeners.NotifyAll();
        }
        #endregion

        /// <summary>
        /// Explicit interface implementation, so Clear can only be called through an IGameState
        /// reference.
        /// </summary>
        void IGameState.Clear()
        {
            _booleans.Clear();
            _enums.Clear();
            _integers.Clear();
            _onlyOnce.Clear();
            _character.Clear();
            _items.Clear();
            _quests.Clear();
            _chat.Clear();
            _mediaBrowser.Clear();
            _aux.Clear();

            GameStatePrimitiveChangeListeners.Notify();
            GameStateItemChangeListeners.NotifyAll();
        }

        public int Get(GameStateObject variable)
        {
            // The types are compared exactly, so a subclass of any listed type is not matched and
            // falls through to the exception.
            Type type = variable.GetType();

            if (type == typeof(GameStateInt))
                return GameStateInt.Get((GameStateInt)variable);
            if (type == typeof(GameStateBool))
                return GameStateBool.Get((GameStateBool)variable) ? 1 : 0;
            if (type == typeof(GameStateEnum))
                return GameStateEnum.Get((GameStateEnum)variable);
            if (type == typeof(GameStateItem))
                return GameStateItem.Get((GameStateItem)variable);
            if (type == typeof(GameStateQuest))
                return (int) GameStateQuest.Get((GameStateQuest)variable);
            if (type == typeof(GameStateMediaBrowser))
                return GameStateMediaBrowser.Get((GameStateMediaBrowser)variable) ? 1 : 0;
            if (type == typeof(GameStateCharacter))
            {
                // A character variable gives 1 only when it is the current Character, and 0
                // otherwise.
                return GameStateCharacter.Character == variable ? 1 : 0;
            }
            throw new NotImplementedException("Not implemented type!");
        }
    }
}
