/*
 * Base for the state tests. Its constructor wipes all saved data, so each test starts from
 * nothing. Its helpers create ScriptableObject assets whose id matches the given name, build
 * components with private fields set by name inside one Host build step, and assemble a clickable
 * hotspot.
 */
using System.Linq;
using Talrafen.GameState;
using Talrafen.Navigation;
using Talrafen.Savegame;
using Talrafen.Util;
using Talrafen.WorldManagement;
using UnityEngine;

namespace Talrafen.Tests
{
    public abstract class StateTest : GameTest
    {
        protected StateTest() => SaveGame.ClearAllData();

        /// <summary>
        /// The asset name is passed on as the id field, ahead of the caller's fields.
        /// </summary>
        protected static T Asset<T>(string id, params (string, object)[] fields) where T : ScriptableObject =>
            Host.Asset<T>(id, fields.Prepend(("id", (object)id)).ToArray());

        protected static GameStateItem Item(string id, params (string, object)[] fields) => Asset<GameStateItem>(id, fields);

        protected static GameStateQuest Quest(string id, params (string, object)[] fields) => Asset<GameStateQuest>(id, fields);

        /// <summary>
        /// The caller's fields are set in the same Host.Build step that adds the component.
        /// </summary>
        protected static T Build<T>(params (string, object)[] fields) where T : Component
        {
            T component = null;
            Host.Build(() =>
            {
                component = new GameObject(typeof(T).Name).AddComponent<T>();
                foreach (var (field, value) in fields)
                    Host.Set(component, field, value);
            });
            return component;
        }

        /// <summary>
        /// Builds a comparison listener shown while the value, compared by op with compare, holds.
        /// The extra fields come first in the array, ahead of the four fixed ones.
        /// </summary>
        protected static T Compare<T>(GameStateObject value, MathOperations op, int compare, params (string, object)[] more) where T : Component =>
            Build<T>(more.Concat(new (string, object)[] { ("_value", value), ("_operation", op), ("_compareValue", compare), ("_thenIsVisible", true) }).ToArray());

        /// <summary>
        /// A hotspot needs a click point child with icon, label and border spawners and a click
        /// area, plus ground particles and a HotspotID asset named after the id.
        /// </summary>
        protected static Hotspot Spot(string id)
        {
            Hotspot spot = null;
            Host.Build(() =>
            {
                var go = new GameObject("Spot " + id);
                var point = new GameObject("Point").AddComponent<HotspotClickPoint>();
                point.transform.SetParent(go.transform);
                foreach (var field in new[] { "_icon", "_label", "_border" })
                    Host.Set(point, field, point.gameObject.AddComponent<UiRepresentationSpawner>());
                Host.Set(point, "_clickArea", new GameObject("Area"));
                spot = go.AddComponent<Hotspot>();
                Host.Set(spot, "_groundParticles", go.AddComponent<ParticleSystem>());
                Host.Set(spot, "_clickPoint", point);
                Host.Set(spot, "_id", Asset<HotspotID>(id));
            });
            return spot;
        }
    }
}
