// Stand-in for the Unity engine's native core, written for this project: the scene's objects, the life cycle
// of components, destruction, Instantiate's cloning and the frame loop with coroutines. Internal: the host
// (class Host) drives it; other stand-ins hook into AfterUpdate and OnReset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>Raised once a frame after all Update calls and coroutines, Time.deltaTime valid.</summary>
        public static event Action AfterUpdate;

        /// <summary>Raised by Host.Reset: stand-ins clear their static state.</summary>
        public static event Action OnReset;

        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<(Object target, float time)> _delayedDestroy = new List<(Object, float)>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static int _deferWake;

        // ---- registry ----

        public static void AddRoot(GameObject go)
        {
            if (!_roots.Contains(go))
                _roots.Add(go);
        }

        public static void RemoveRoot(GameObject go) => _roots.Remove(go);

        public static int RootIndex(GameObject go) => _roots.IndexOf(go);

        public static IEnumerable<GameObject> SceneRoots() => _roots.Where(go => !go.destroyed && !go.isPrefabRoot).ToList();

        public static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var inner in Hierarchy(child.gameObject))
                    yield return inner;
        }

        private static List<Component> AllComponents() =>
            SceneRoots().SelectMany(Hierarchy).SelectMany(go => go.components).ToList();

        public static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return SceneRoots().SelectMany(Hierarchy).Where(go => includeInactive || go.activeInHierarchy).ToList();
            return AllComponents().Where(c => type.IsInstanceOfType(c) && (includeInactive || c.gameObject.activeInHierarchy)).ToList();
        }

        // ---- components and life cycle ----

        public static T CreateComponent<T>(GameObject owner) where T : Component => (T)CreateComponent(owner, typeof(T));

        private static Component CreateComponent(GameObject owner, Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = owner;
            owner.components.Add(component);
            Serializer.FillDefaults(component);
            return component;
        }

        public static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    if (required != null && go.GetComponent(required) == null)
                        AddComponent(go, required);
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (go.transform is RectTransform || type == typeof(Transform))
                    return go.transform;
                var old = go.transform;
                var rect = (RectTransform)CreateComponent(go, type);
                go.components.Remove(rect);
                go.components[go.components.IndexOf(old)] = rect;
                rect.AdoptFrom(old);
                go.ReplaceTransform(rect);
                old.destroyed = true;
                return rect;
            }
            var component = CreateComponent(go, type);
            Refresh(go);
            return component;
        }

        public static void DeferWake(Action build)
        {
            _deferWake++;
            try
            {
                build();
            }
            finally
            {
                _deferWake--;
            }
            if (_deferWake == 0)
                foreach (var root in SceneRoots())
                    Refresh(root);
        }

        /// <summary>Brings every component below go in line with its active and enabled state.</summary>
        public static void Refresh(GameObject go)
        {
            if (_deferWake > 0 || go.destroyed || go.IsPrefab)
                return;
            foreach (var current in Hierarchy(go).ToList())
            {
                foreach (var component in current.components.ToList())
                {
                    if (component.destroyed || component.owner != current)
                        continue;
                    bool active = current.activeInHierarchy;
                    if (active && !component.awoken)
                    {
                        component.awoken = true;
                        Call(component, "Awake");
                        if (component.destroyed || !current.activeInHierarchy)
                            continue;
                    }
                    if (active && component.IsEnabled && !component.enabledCalled)
                    {
                        component.enabledCalled = true;
                        Call(component, "OnEnable");
                    }
                    else if ((!active || !component.IsEnabled) && component.enabledCalled)
                    {
                        component.enabledCalled = false;
                        Call(component, "OnDisable");
                        if (!active && component is MonoBehaviour behaviour)
                            StopCoroutines(behaviour);
                    }
                }
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var found))
                return found;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                    break;
            }
            _methods[(type, name)] = found;
            return found;
        }

        public static void Call(object target, string name)
        {
            var method = Find(target.GetType(), name);
            if (method == null)
                return;
            try
            {
                var result = method.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour behaviour)
                    StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // ---- destruction ----

        public static void MarkForDestroy(Object obj)
        {
            if (!_toDestroy.Contains(obj))
                _toDestroy.Add(obj);
        }

        public static void DestroyLater(Object obj, float time) => _delayedDestroy.Add((obj, time));

        public static void ProcessDestroys()
        {
            foreach (var (target, time) in _delayedDestroy.ToList())
            {
                if (time <= Time.time)
                {
                    _delayedDestroy.Remove((target, time));
                    MarkForDestroy(target);
                }
            }
            while (_toDestroy.Count > 0)
            {
                var obj = _toDestroy[0];
                _toDestroy.RemoveAt(0);
                if (obj)
                    DestroyNow(obj);
            }
        }

        public static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    var all = Hierarchy(go).ToList();
                    foreach (var current in all)
                        foreach (var component in current.components.ToList())
                            Teardown(component);
                    foreach (var current in all)
                    {
                        current.destroyed = true;
                        foreach (var component in current.components)
                            component.destroyed = true;
                    }
                    if (go.transform.parent != null)
                        go.transform.parent.children.Remove(go.transform);
                    _roots.Remove(go);
                    break;
                // In this stub, destroying a Transform destroys its whole game object. Unity does
                // not allow a Transform component to be destroyed and logs an error instead.
                case Transform t:
                    DestroyNow(t.gameObject);
                    break;
                case Component c:
                    Teardown(c);
                    c.destroyed = true;
                    c.gameObject?.components.Remove(c);
                    break;
                default:
                    if (!obj.destroyed && obj is ScriptableObject)
                    {
                        Call(obj, "OnDisable");
                        Call(obj, "OnDestroy");
                    }
                    obj.destroyed = true;
                    break;
            }
        }

        private static void Teardown(Component component)
        {
            if (component.destroyed)
                return;
            if (component.enabledCalled)
            {
                component.enabledCalled = false;
                Call(component, "OnDisable");
            }
            if (component is MonoBehaviour behaviour)
                StopCoroutines(behaviour);
            if (component.awoken)
                Call(component, "OnDestroy");
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Serializer.CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                Call(copy, "Awake");
                Call(copy, "OnEnable");
                return copy;
            }
            var sourceObject = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = null;
            _deferWake++;
            try
            {
                clone = CloneHierarchy(sourceObject, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && from is not Transform)
                        Serializer.CopyFields(from, (Component)pair.Value, map);
                clone.name = sourceObject.name + "(Clone)";
                if (parent != null)
                    clone.transform.SetParent(parent, worldPositionStays);
                if (position.HasValue)
                    clone.transform.position = position.Value;
                if (rotation.HasValue)
                    clone.transform.rotation = rotation.Value;
            }
            finally
            {
                _deferWake--;
            }
            Refresh(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = go;
            if (source.transform is RectTransform)
                AddComponent(go, typeof(RectTransform));
            Serializer.CopyFields(source.transform, go.transform, map);
            var t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source.transform] = go.transform;
            foreach (var component in source.components)
            {
                if (component is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[component] = copy;
            }
            if (!source.activeSelf)
                go.SetActive(false);
            foreach (var child in source.transform.children)
            {
                var childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        // ---- coroutines ----

        public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public static void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null)
                return;
            coroutine.done = true;
            _coroutines.Remove(coroutine);
        }

        public static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in _coroutines.Where(c => c.owner == owner).ToList())
                StopCoroutine(c);
        }

        private static void Step(Coroutine c)
        {
            c.wait = null;
            c.steppedFrame = Time.frameCount;
            while (!c.done && c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    StopCoroutine(c);
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = current;
                if (current is WaitForSeconds seconds)
                    c.resumeAt = Time.time + seconds.seconds;
                return;
            }
            StopCoroutine(c);
        }

        private static bool Ready(Coroutine c, string phase)
        {
            switch (c.wait)
            {
                case WaitForFixedUpdate _:
                    return phase == "fixed";
                case WaitForSeconds _:
                    return phase == "update" && Time.time >= c.resumeAt - 1e-5f;
                case Coroutine other:
                    return phase == "update" && other.done;
                default:
                    return phase == "update";
            }
        }

        private static void Resume(string phase)
        {
            foreach (var c in _coroutines.ToList())
            {
                if (c.done || phase == "update" && c.steppedFrame == Time.frameCount && !(c.wait is Coroutine))
                    continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    StopCoroutine(c);
                    continue;
                }
                if (Ready(c, phase))
                    Step(c);
            }
        }

        // ---- frame loop ----

        public static void Frame(float deltaTime)
        {
            ProcessDestroys();
            Time.Advance(deltaTime);
            SceneManagement.SceneManager.LoadPending();
            foreach (var c in AllComponents())
            {
                if (!c.started && c.enabledCalled && c.gameObject.activeInHierarchy && !c.destroyed)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                ForEachActive("FixedUpdate");
                Resume("fixed");
            }
            ForEachActive("Update");
            Resume("update");
            AfterUpdate?.Invoke();
            ForEachActive("LateUpdate");
            ProcessDestroys();
        }

        private static void ForEachActive(string method)
        {
            foreach (var c in AllComponents())
                if (c.started && c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
                    Call(c, method);
        }

        public static void Reset()
        {
            // objects made while others are torn down (in OnDestroy) go too
            while (_roots.Count > 0)
                foreach (var root in _roots.ToList())
                    DestroyNow(root);
            _toDestroy.Clear();
            _delayedDestroy.Clear();
            _coroutines.Clear();
            _deferWake = 0;
            OnReset?.Invoke();
        }
    }
}
