/*
 * Checks that bool, int and enum variables read back through GameState.Get as ints. Visibility and
 * highlight components follow comparisons against these variables, including the AND, OR and
 * combined Deluxe variants. Once-per-id checks are covered too.
 */
using System;
using System.Collections;
using Talrafen.GameState;
using Talrafen.Util;
using UnityEngine;
using Xunit;
using GS = Talrafen.GameState.GameState;

namespace Talrafen.Tests
{
    public class StateVariableTests : StateTest
    {
        [Fact]
        public void VariablesReadThroughGameStateAndObjectFollowsComparison()
        {
            var flag = Asset<GameStateBool>("flag");
            var count = Asset<GameStateInt>("count");
            var mood = Asset<GameStateEnum>("mood", ("Values", new[] { "calm", "angry" }));
            // The door shows while count is at least 2, so at the tick, with count 0, it is
            // hidden.
            var door = Compare<GameStateChangeSetGameObjectVisible>(count, MathOperations.GREATER_OR_EQUAL, 2);
            Host.Tick();
            Assert.False(door.gameObject.activeSelf);

            GameStateBool.Set(flag, true);
            GameStateInt.Set(count, 2);
            // ToIndex turns the value name into its position, 1 for angry, which Get then returns.
            GameStateEnum.Set(mood, mood.ToIndex("angry"));
            Assert.Equal((1, 2, 1), (GS.Get(flag), GS.Get(count), GS.Get(mood)));
            Assert.True(door.gameObject.activeSelf);
            GameStateInt.Set(count, 1);
            Assert.False(door.gameObject.activeSelf);
        }

        [Fact]
        public void AndKeepsHiddenOrKeepsShown()
        {
            var flag = Asset<GameStateBool>("flag");
            var andTarget = new GameObject("and");
            var orTarget = new GameObject("or");
            orTarget.SetActive(false);
            // Trace: at the tick the flag is 0, so AND hides its target. Setting the flag to 1
            // shows the OR target but does not bring the AND target back. Clearing the flag again
            // does not hide the OR target.
            Compare<GameStateChangeSetGameObjectVisibleAND>(flag, MathOperations.EQUAL, 1, ("_gameObject", andTarget));
            Compare<GameStateChangeSetGameObjectVisibleOR>(flag, MathOperations.EQUAL, 1, ("_gameObject", orTarget));
            Host.Tick();
            GameStateBool.Set(flag, true);
            Assert.Equal((false, true), (andTarget.activeSelf, orTarget.activeSelf));
            GameStateBool.Set(flag, false);
            Assert.Equal((false, true), (andTarget.activeSelf, orTarget.activeSelf));
        }

        /// <summary>
        /// Conditions are flag &gt;= 1 (true) and an inverted count &gt;= 3 (false while count is
        /// 5). Mode 0 hides with one false, mode 1 shows, and invert flips mode 0 to shown. At
        /// count 1 both hold, so the object is visible unless inverted.
        /// </summary>
        [Theory]
        [InlineData(0, false, false)]
        [InlineData(1, false, true)]
        [InlineData(0, true, true)]
        public void DeluxeCombinesConditions(int mode, bool invert, bool visibleWithOneFalse)
        {
            var flag = Asset<GameStateBool>("flag");
            var count = Asset<GameStateInt>("count");
            GameStateBool.Set(flag, true);
            GameStateInt.Set(count, 5);
            GameStateChangeSetGameObjectVisibleDeluxe deluxe = null;
            Host.Build(() =>
            {
                deluxe = Build<GameStateChangeSetGameObjectVisibleDeluxe>(("_mode", mode), ("_invert", invert), ("_thenIsVisible", true));
                // The condition type is not named here, so it is taken from the list's generic
                // argument and created through a non-public constructor.
                var conditions = Host.Get<IList>(deluxe, "_values");
                foreach (var (value, compare, invertOne) in new[] { ((GameStateObject)flag, 1, false), (count, 3, true) })
                {
                    var condition = Activator.CreateInstance(conditions.GetType().GetGenericArguments()[0], true);
                    Host.Set(condition, "_value", value);
                    Host.Set(condition, "_compareValue", compare);
                    Host.Set(condition, "_operation", MathOperations.GREATER_OR_EQUAL);
                    Host.Set(condition, "_invert", invertOne);
                    conditions.Add(condition);
                }
            });
            Host.Tick();
            Assert.Equal(visibleWithOneFalse, deluxe.gameObject.activeSelf);
            GameStateInt.Set(count, 1);
            Assert.Equal(!invert, deluxe.gameObject.activeSelf);
        }

        [Fact]
        public void HotspotAndShaderHighlightFollowTheirVariable()
        {
            var flag = Asset<GameStateBool>("flag");
            var spot = Spot("spot");
            // The hotspot change hides the spot while the flag is false. The lamp's _Highlight
            // float goes from 0 to 1 with the flag.
            Host.Build(() => Host.Set(spot.gameObject.AddComponent<Navigation.GameStateChangeHotspot>(), "_value", flag));
            var lamp = Compare<GameStateChangeSetShaderHighlight>(flag, MathOperations.EQUAL, 1);
            Host.Tick();
            Assert.False(spot.gameObject.activeSelf);
            Assert.Equal(0f, lamp.GetComponent<Renderer>().material.GetFloat("_Highlight"));

            GameStateBool.Set(flag, true);
            Assert.True(spot.gameObject.activeSelf);
            Assert.Equal(1f, lamp.GetComponent<Renderer>().material.GetFloat("_Highlight"));
        }

        [Fact]
        public void OnlyOnceIsTrueOncePerId()
        {
            // The second argument is left empty here. Each id returns true only on its first
            // check.
            Assert.True(GameStateOnlyOnce.CheckAndSet("intro", ""));
            Assert.False(GameStateOnlyOnce.CheckAndSet("intro", ""));
            Assert.True(GameStateOnlyOnce.CheckAndSet("outro", ""));
        }
    }
}
