/*
 * Exercises item state: acquiring raises a count, full stacks turn into another item, and giving,
 * using, investigating and resetting change counts. It also checks that unseen flags clear and
 * that a started quest completes through item acquisition. Counts read -1 once an item has been
 * used up, given away or turned into something else, and 0 when never held or reset.
 */
using Talrafen.GameState;
using Talrafen.Util;
using UnityEngine;
using Xunit;
using static Talrafen.GameState.GameStateItem;

namespace Talrafen.Tests
{
    public class StateInventoryTests : StateTest
    {
        private GameStateItem _box, _screw, _crate;

        /// <summary>
        /// Builds a three-level chain: a crate adds to the screw stack, and screws with
        /// maxStackCount 3 turn into a box.
        /// </summary>
        private void Stack()
        {
            _box = Item("box");
            _screw = Item("screw", ("maxStackCount", 3), ("turnsInto", _box));
            _crate = Item("crate", ("partOfStack", _screw));
        }

        [Fact]
        public void AcquireCountsUpAndListenersHearIt()
        {
            var key = Item("key");
            // The listener shows its object when the key count equals 2. The tick lets it read the
            // count before the first acquire.
            var shown = Compare<GameStateChangeSetGameObjectVisible>(key, MathOperations.EQUAL, 2);
            Host.Tick();

            Assert.Same(key, Acquire(key));
            Assert.False(shown.gameObject.activeSelf);
            Acquire(key);
            Assert.Equal(2, Get(key));
            Assert.True(shown.gameObject.activeSelf);
        }

        [Fact]
        public void FullStackTurnsIntoItsItemAndPartGoesToItsStack()
        {
            Stack();
            Acquire(_screw);
            // Trace: one screw plus the crate's share makes 2, so acquiring the crate returns the
            // screw and leaves the crate at -1.
            Assert.Same(_screw, Acquire(_crate));
            Assert.Equal((-1, 2), (Get(_crate), Get(_screw)));

            // The third screw reaches maxStackCount 3, so the stack becomes one box. A screw
            // acquired after that returns null and stays at -1.
            Assert.Same(_box, Acquire(_screw));
            Assert.Equal((-1, 1), (Get(_screw), Get(_box)));
            Assert.Null(Acquire(_screw));
            Assert.Equal(-1, Get(_screw));
        }

        [Fact]
        public void GiveUseInvestigateAndReset()
        {
            Stack();
            var letter = Item("letter");
            var envelope = Item("envelope", ("canBeInvestigated", true), ("turnsInto", letter));
            Acquire(_screw);
            Acquire(_screw);
            // With two screws held, giving the crate returns the screw and lowers its count to 1.
            Assert.Same(_screw, GiveItem(_crate));
            Assert.Equal(1, Get(_screw));
            GiveItem(_screw);
            Assert.Equal(-1, Get(_screw));

            // UseItem is false for an item never held, and false for a box even when it is held.
            Assert.False(UseItem(letter));
            Acquire(_box);
            Acquire(_box);
            Assert.False(UseItem(_box));
            GiveItem(_box);
            Assert.Equal(-1, Get(_box));

            Acquire(envelope);
            // An item without canBeInvestigated comes back unchanged. The envelope turns into the
            // letter, which arrives already marked seen.
            Assert.Same(_box, Investigate(_box));
            Assert.Same(letter, Investigate(envelope));
            Assert.Equal((-1, 1), (Get(envelope), Get(letter)));
            Assert.False(GetAllItems()[letter].UnseenInInventory);
            Assert.True(UseItem(letter));
            Assert.Equal(-1, Get(letter));

            // Reset puts the used letter back to 0, the never-held value, not the -1 left by use.
            ResetItem(letter);
            Assert.Equal(0, Get(letter));
        }

        [Fact]
        public void UnseenFlagsClearAndListenersHearIt()
        {
            var map = Item("map");
            var coin = Item("coin");
            Acquire(map);
            Acquire(coin);
            var shown = Compare<GameStateChangeSetGameObjectVisible>(map, MathOperations.EQUAL, 1);
            Host.Tick();
            // Only the map is marked seen, so the coin keeps HasUnseenItems true.
            MarkItemAsSeen(map);
            Assert.True(HasUnseenItems());

            // The map listener is hidden by hand. Clearing unseen flags shows it again, which
            // proves the clear notifies listeners.
            shown.gameObject.SetActive(false);
            ClearUnseenItems();
            Assert.False(HasUnseenItems());
            Assert.True(shown.gameObject.activeSelf);
        }

        [Fact]
        public void AcquiringTheRequiredItemCompletesAStartedQuest()
        {
            Stack();
            // The quest stays started after one screw and is completed and inactive once the third
            // screw is acquired.
            var find = Quest("find", ("requiredItem", _screw));
            GameStateQuest.StartQuest(find);
            Acquire(_screw);
            Assert.Equal(GameStateQuest.State.Started, GameStateQuest.Get(find));
            Acquire(_screw);
            Acquire(_screw);
            Assert.Equal(GameStateQuest.State.Completed, GameStateQuest.Get(find));
            Assert.False(GameStateQuest.IsActive(find));
        }
    }
}
