/*
 * Defines an inventory item asset and keeps every item's runtime state in one static dictionary
 * that is saved under "Items". The sbyte state is 0 while an item is unknown, a positive count
 * while it is held, and -1 once it has been used, handed over or turned into another item.
 * Acquire, GiveItem, Investigate and UseItem change entries, and each change goes through
 * GameStateItemChangeListeners.Notify, which lets quests react before the other listeners. Items
 * can chain: a partOfStack item is counted as its stack item, and a full stack or an investigated
 * item becomes its turnsInto item.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace Talrafen.GameState
{
    [CreateAssetMenu(menuName = "WWW/GameState/Item")]
    public class GameStateItem : GameStateObject
    {
        // wie es gespeichert bzw. geholt wird
        public class State
        {
            /// <summary>
            /// Set when an entry is created; cleared by MarkItemAsSeen, ClearUnseenItems, UseItem
            /// and the conversions below.
            /// </summary>
            public bool UnseenInInventory;
            /// <summary>
            /// 0 unknown, positive held count, -1 gone; Get also reports 0 for items with no entry.
            /// </summary>
            public sbyte state;
        }

        /// <summary>
        /// Its static dictionary is the generic base's, so SaveData._dictionary and
        /// GameStateProviderDictionary&lt;GameStateItem, State&gt;._dictionary below are the same
        /// map, which the base saves keyed by each item's ID.
        /// </summary>
        internal class SaveData : GameStateProviderDictionary<GameStateItem, State>
        {
            internal SaveData() : base("Items") { }
        }


        [Tooltip("Item name - has to be localization key!")]
        [SerializeField]
        private string itemName;
        /// <summary>
        /// Resolved through LocalizedString on every read, so the field must hold a key rather than
        /// display text.
        /// </summary>
        public string ItemName => new LocalizedString(itemName);


        [Tooltip("Item description - has to be localization key!")]
        [SerializeField]
        private string itemDescription;
        public string ItemDescription => new LocalizedString(itemDescription);

        [SerializeField]
        private Sprite itemImage;
        public Sprite ItemImage => itemImage;


        [Tooltip("MaxStack count - as soon as this number is reached, it will transform into 'turnsInto' item")]
        [HideInInspector]
        [SerializeField]
        private int maxStackCount;
        /// <summary>
        /// An investigable item never stacks, whatever maxStackCount says; a count of 0 or less
        /// also means not stackable.
        /// </summary>
        public bool IsStackable => maxStackCount > 0 && !canBeInvestigated;
        public int MaxStackCount => maxStackCount;

        [SerializeField]
        private bool canBeInvestigated= false;
        public bool CanBeInvestigated => canBeInvestigated;

        [HideInInspector]
        [SerializeField]
        private GameStateItem turnsInto;
        public GameStateItem TurnsInto => turnsInto;

        [HideInInspector]
        [SerializeField]
        private GameStateItem partOfStack;
        public GameStateItem PartOfStack => partOfStack;

        [HideInInspector]
        [SerializeField]
        private bool isInfinitelyStackable;
        public bool IsInfinitelyStackable => IsStackable && isInfinitelyStackable;

        /// <summary>
        /// A missing entry is created with state 0 and unseen true, so callers can mark even items
        /// that were never acquired.
        /// </summary>
        private static State GetOrCreateState(GameStateItem variable)
        {
            if (!SaveData._dictionary.TryGetValue(variable, out var state))
            {
                state = new State { UnseenInInventory = true };
                SaveData._dictionary[variable] = state;
            }
            return state;
        }


        /// <summary>
        /// Returns the item that ended up in the inventory, which may be a different asset, or null
        /// when nothing was added.
        /// </summary>
        public static GameStateItem Acquire(GameStateItem variable)
        {
            if (variable == null)
                return null;

            // nur falls partOfStack gesetzt ist (zB Kiste voll Schrauben)
            if (variable.PartOfStack)
            {
                // Aquired Kiste voll Schrauben, dann bekommt man trotzdem die Kiste voll Schrauben. Nur wichtig für die Mechanik der Schrauben, durch unseen.
                var itemState = GetOrCreateState(variable);
                // The stack piece is only recorded as gone and seen; the count goes to its stack
                // item.
                itemState.state = -1;
                itemState.UnseenInInventory = false;
                GameStateItemChangeListeners.Notify(variable, itemState);

                return Acquire(variable.PartOfStack);
            }

            State state = IncreaseItemCount(GameStateProviderDictionary<GameStateItem, State>._dictionary, variable);

            // falls item schon ausgeloesht ist
            if (state.state < 0)
            {
                // A -1 entry is not re-added and no listener is called, so a used or converted
                // item stays gone.
                return null;
            }


            // schreib Kisten voll Schrauben falls max Stack
            if (variable.IsStackable && !variable.IsInfinitelyStackable && state.state >= variable.MaxStackCount)
            {
                // Example: with MaxStackCount 3, the first two acquisitions return this item with
                // counts 1 and 2; the third reaches 3, marks it -1 and returns whatever Acquire
                // gives for TurnsInto, which is null if TurnsInto is unset.
                state.state = -1;
                state.UnseenInInventory = false;
                // UnseenInInventory wird von Kiste voll Schrauben übernommen.
                GameStateItemChangeListeners.Notify(variable, state);

                return Acquire(variable.TurnsInto);
            }

            GameStateItemChangeListeners.Notify(variable, state);
            return variable;
        }


        /// <summary>
        /// Takes one unit of an item away; a stack piece is taken from its stack item, and that
        /// stack item is what is returned.
        /// </summary>
        public static GameStateItem GiveItem(GameStateItem item)
        {
            if (item == null)
                return null;

            var variable = item;
            if (item.PartOfStack)
            {
                variable = item.PartOfStack;
            }

            State itemState = GetOrCreateState(variable);

            // A non-stackable item is gone after one hand-over.
            if (!variable.IsStackable)
            {
                itemState.state = -1;
                GameStateItemChangeListeners.Notify(variable, itemState);
                return variable;
            }

            // Example: count 3 becomes 2; count 1, or 0 for an item never held, becomes -1.
            if (itemState.state > 1)
            {
                itemState.state--;
            }
            else
            {
                itemState.state = -1;
            }
            GameStateItemChangeListeners.Notify(variable, itemState);
            return variable;
        }

        public static GameStateItem Investigate(GameStateItem item)
        {
            // Anything not investigable, or without a TurnsInto, comes back unchanged and its
            // state is not touched.
            if (!item.CanBeInvestigated || item.TurnsInto == null)
                return item;

            State itemState = GetOrCreateState(item);
            itemState.UnseenInInventory = false;
            itemState.state = -1;
            GameStateItemChangeListeners.Notify(item, itemState);

            // Pre-creating the result's entry as seen means IncreaseItemCount finds it at 0, bumps
            // it to 1 and keeps UnseenInInventory false.
            GetOrCreateState(item.TurnsInto).UnseenInInventory = false;
            return Acquire(item.TurnsInto);
        }

        public static sbyte Get(GameStateItem variable)
        {
            if (SaveData._dictionary.TryGetValue(variable, out var state))
            {
                return state.state;
            }
            return 0;
        }

        /**
         * Resets Item to state 'unknown'
         */
        public static void ResetItem(GameStateItem variable)
        {
            // Both lookups are needed to hand the removed State to listeners; they get it with
            // state 0 although it is no longer stored, and the quest check ignores 0.
            if (SaveData._dictionary.TryGetValue(variable, out var state) && SaveData._dictionary.Remove(variable))
            {
                state.state = 0;
                GameStateItemChangeListeners.Notify(variable, state);
            }
        }

        /**
         * Remove an item from the inventory with a <b>single use</b>. (Will also send out notifications)
         * Returns true if item could be removed, else false.
         */
        public static bool UseItem(GameStateItem variable)
        {

            // Only an item held exactly once can be used; a stack of 2, an unknown item or a
            // consumed one returns false with no notification.
            if (!SaveData._dictionary.TryGetValue(variable, out var state) || state.state != 1)
            {
                return false;
            }

            state.state = -1;
            state.UnseenInInventory = false;
            GameStateItemChangeListeners.Notify(variable, state);
            return true;
        }


        public static System.Collections.Generic.IReadOnlyDictionary<GameStateItem, State> GetAllItems()
        {
            // Returns the live dictionary, not a copy, so later changes show through it.
            return SaveData._dictionary;
        }



        public static bool HasUnseenItems()
        {
            foreach (KeyValuePair<GameStateItem, State> pair in SaveData._dictionary)
            {
                if (pair.Value.UnseenInInventory)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes no count and calls no listener; unknown items are ignored.
        /// </summary>
        public static void MarkItemAsSeen(GameStateItem variable)
        {
            if (!SaveData._dictionary.TryGetValue(variable, out var state))
                return;
            state.UnseenInInventory = false;
        }

        public static void ClearUnseenItems()
        {

            foreach (KeyValuePair<GameStateItem, State> pair in SaveData._dictionary)
            {

                if (pair.Value.UnseenInInventory)
                {
                    pair.Value.UnseenInInventory = false;
                    GameStateItemChangeListeners.Notify(pair.Key, pair.Value);
                }
            }
        }



        /// <summary>
        /// Works on the shared static dictionary; a new entry starts at 1 and unseen, and a
        /// negative entry is returned untouched so Acquire can detect it.
        /// </summary>
        private static State IncreaseItemCount(System.Collections.Generic.Dictionary<GameStateItem, State> items, GameStateItem item)
        {


            if (GameStateProviderDictionary<GameStateItem, State>._dictionary.TryGetValue(item, out var	state))
            {
                if (state.state < 0)
                {
                    return state;
                }

                state.state++;
            }
            else
            {
                state = new State { state = 1, UnseenInInventory = true };
                GameStateProviderDictionary<GameStateItem, State>._dictionary[item] = state;

            }

            return state;
        }

    }
}
