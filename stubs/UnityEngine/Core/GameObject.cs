// Stand-in for UnityEngine.GameObject, written for this project from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        internal bool isPrefabRoot;
        private bool _activeSelf = true;
        private Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Array.Empty<Type>()) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = Engine.CreateComponent<Transform>(this);
            Engine.AddRoot(this);
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform => _transform;

        /// <summary>
        /// This stub accepts any string as a tag. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// This stub accepts any integer as a layer. Unity logs an error for layers outside the
        /// range 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsPrefab => transform.root.gameObject.isPrefabRoot;

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        internal void ReplaceTransform(Transform replacement) => _transform = replacement;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform)
                Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                    found.AddRange(t.gameObject.components.OfType<T>());
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var path = name.TrimStart('/').Split('/');
            foreach (var root in Engine.SceneRoots())
            {
                if (!root.activeInHierarchy)
                    continue;
                if (path.Length > 1)
                {
                    // A path without a leading '/' may start at a child, as in Unity.
                    var starts = name.StartsWith("/") ? new[] { root } : Engine.Hierarchy(root).ToArray();
                    foreach (var start in starts)
                    {
                        if (start.name != path[0] || !start.activeInHierarchy)
                            continue;
                        var found = start.transform.Find(string.Join("/", path.Skip(1)));
                        if (found != null && found.gameObject.activeInHierarchy)
                            return found.gameObject;
                    }
                    continue;
                }
                var match = Engine.Hierarchy(root).FirstOrDefault(go => go.activeInHierarchy && go.name == name);
                if (match != null)
                    return match;
            }
            return null;
        }
    }
}
