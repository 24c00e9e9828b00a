/*
 * Base for the navigation tests. Level builds the objects a level scene needs through Host.Build,
 * with the camera parented under the player so moving the player carries the camera, and then adds
 * the hotspots from the caller's build. Spot, Link and Path make hotspots, their neighbour links
 * and bent paths, and Click sends pointer events to a click point. Tree and Talk make dialogue
 * graphs whose open step a test ends by hand, and Free checks that HUD, camera rotation and
 * raycaster are all enabled.
 */
using System;
using BezierSolution;
using NodeCanvas.Framework;
using Talrafen.Dialogue;
using Talrafen.Episodes;
using Talrafen.Navigation;
using Talrafen.State;
using Talrafen.UI;
using Talrafen.WorldManagement;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Talrafen.Tests
{
    /// <summary>A level as its scene holds it: player and camera, event system, states, HUD, icon container, hotspots.</summary>
    public abstract class NavTest : GameTest
    {
        protected PlayerMovement Walker;
        protected Camera Cam;
        protected MovementState Moving;
        protected GameObject Hud;
        protected Transform Icons;
        private UiRepresentation _icon, _label;
        // The next spots get their click point from a prefab rather than a child of their own.
        protected bool PointFromPrefab;

        protected NavTest()
        {
            // Every test begins episode ep, whose save the tests look for as SAVEGAME_ep, and
            // clears Talk.Current, a static that would otherwise keep a step from an earlier test.
            EpisodeManager.BeginEpisode(Host.Asset<EpisodeDefinition>("ep", ("id", "ep")));
            Talk.Current = null;
        }

        protected void Level(Func<Hotspot> build) => Host.Build(() => Scene(build));

        protected void Scene(Func<Hotspot> build)
        {
            Walker = new GameObject("Player").AddComponent<PlayerMovement>();
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.SetParent(Walker.transform, false);
            Cam = cam.AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            new GameObject("States").AddComponent<StateManager>();
            Icons = new GameObject("Interactions").AddComponent<InteractionContainer>().transform;
            Hud = new GameObject("Hud");
            Hud.AddComponent<IngameUI>();
            Moving = With(new GameObject("Movement").AddComponent<MovementState>(), ("_playerMovement", Walker), ("_cameraRotation", cam.AddComponent<CameraRotation>()));
            // The caller's hotspots come after the shared objects and before the PlayerSpawner. A
            // returned hotspot becomes the DefaultHotspot, while a null one, checked with Unity's
            // object truth test, leaves none.
            var first = build?.Invoke();
            new GameObject("Spawner").AddComponent<PlayerSpawner>();
            if (first)
                Host.Set(new GameObject("Default").AddComponent<DefaultHotspot>(), "hotspot", first);
        }

        protected static GameObject Child(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        protected static GameObject Ui(string name, Component parent = null)
        {
            // With no parent the object comes from Host.Prefab; either way it gets a 40 by 40
            // RectTransform.
            var go = parent ? Child(name, parent.gameObject) : Host.Prefab(name);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
            return go;
        }

        /// <summary>
        /// One icon prefab is made on first use and shared by every spawner in the test, icons and
        /// borders alike.
        /// </summary>
        protected UiRepresentation Icon => _icon ? _icon : _icon = Ui("Icon").AddComponent<UiRepresentation>();

        private UiRepresentation Label()
        {
            var prefab = Ui("Label");
            var text = Child("Text", prefab).AddComponent<TextMeshProUGUI>();
            With(prefab.AddComponent<HotspotLabel>(), ("_container", text.gameObject), ("_label", text));
            return prefab.AddComponent<UiRepresentation>();
        }

        protected static UiRepresentationSpawner Spawner(GameObject parent, string name, UiRepresentation prefab, bool showing = false)
        {
            return With(Child(name, parent).AddComponent<UiRepresentationSpawner>(), ("_prefab", prefab), ("_showing", showing));
        }

        protected Hotspot Spot(string name, Vector3 position, string id = null, string label = null, params Type[] handlers)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            Child("Neighbors", go);
            var point = PointFromPrefab ? Host.Prefab("ClickPoint") : Child("ClickPoint", go);
            // Every click point gets icon, label and border spawners, a child named Area that
            // Clickable checks, and particles; the label prefab is built once and reused.
            var click = With(point.AddComponent<HotspotClickPoint>(), ("_icon", Spawner(point, "Icon", Icon)), ("_label", Spawner(point, "Label", _label ? _label : _label = Label())),
                ("_border", Spawner(point, "Border", Icon)), ("_clickArea", Child("Area", point)), ("_clickParticles", point.AddComponent<ParticleSystem>()));
            // With PointFromPrefab set, the click point goes into _clickPointPrefab instead of
            // _clickPoint.
            var hotspot = With(go.AddComponent<Hotspot>(), ("_groundParticles", go.AddComponent<ParticleSystem>()), (PointFromPrefab ? "_clickPointPrefab" : "_clickPoint", click), ("_label", label));
            if (id != null)
                Host.Set(hotspot, "_id", Id(id));
            // Handler types are added in order to the hotspot's own object.
            foreach (var handler in handlers)
                go.AddComponent(handler);
            return hotspot;
        }

        protected static T With<T>(T target, params (string field, object value)[] fields)
        {
            // Fields are set in the order given, so a later entry for the same field wins.
            foreach (var (field, value) in fields)
                Host.Set(target, field, value);
            return target;
        }

        protected static HotspotID Id(string id) => Host.Asset<HotspotID>(id, ("id", id));

        protected static void Link(Hotspot from, Hotspot to, BezierSpline path = null, bool inverted = false)
        {
            // Links go one way: the data sits on the Neighbors child of from, so a two-way link
            // needs two calls.
            var data = from.transform.Find("Neighbors").gameObject.AddComponent<HotspotNeighborData>();
            data.neighbor = to.GetComponent<HotspotNeighbors>();
            data.path = path;
            data.inverted = inverted;
        }

        // A path from one point to another, bent 6 m sideways.
        protected static BezierSpline Path(Vector3 from, Vector3 to)
        {
            var bend = new Vector3(6, 0, 0);
            var spline = new GameObject("Path");
            // The start's following control point is +6 on x and the end's is -6, so the curve
            // bows sideways between them.
            foreach (var (position, control) in new[] { (from, bend), (to, -bend) })
            {
                var point = Child("Point", spline);
                point.transform.position = position;
                point.AddComponent<BezierPoint>().followingControlPointLocalPosition = control;
            }
            return spline.AddComponent<BezierSpline>();
        }

        protected static void Click(Hotspot hotspot, bool drag = false)
        {
            var target = hotspot.GetComponentInChildren<HotspotClickPoint>().gameObject;
            var data = new PointerEventData(EventSystem.current);
            // Sends down, an optional begin-drag, then click, all with one PointerEventData, as a
            // real press would arrive.
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
            if (drag)
                ExecuteEvents.Execute(target, data, ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
        }

        protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) =>
            Assert.True((expected - actual).magnitude <= tolerance, $"expected {expected}, got {actual}");

        /// <summary>
        /// Includes inactive children, so a hidden click point is still found; only its Area
        /// child's active flag counts.
        /// </summary>
        protected static bool Clickable(Hotspot hotspot) => hotspot.GetComponentInChildren<HotspotClickPoint>(true).transform.Find("Area").gameObject.activeSelf;

        protected bool Free => Hud.activeSelf && Cam.GetComponent<CameraRotation>().enabled && Cam.GetComponent<PhysicsRaycaster>().enabled;

        protected static T Tree<T>(GameObject owner, params ActionTask[] actions) where T : GraphOwner<Dialogue.Tree>
        {
            var controller = owner.AddComponent<T>();
            controller.graph = ScriptableObject.CreateInstance<Dialogue.Tree>();
            controller.graph.actions.AddRange(actions);
            return controller;
        }

        // A dialogue step that lasts until the player goes on.
        protected class Talk : ActionTask
        {
            public static Talk Current;
            /// <summary>
            /// Each run records itself as the open step; End finishes it with the success flag the
            /// tree then sees.
            /// </summary>
            protected override void OnExecute() => Current = this;
            public void End(bool success) => EndAction(success);
        }
    }
}
