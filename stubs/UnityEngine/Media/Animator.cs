// Stand-in for UnityEngine.Animator, written for this project from the game's calls. Its layers and states
// (name, length) are registered with the stand-in-only AddLayer/AddState, since there are no controller
// assets; a layer's first state is its default state. Play/CrossFade requests take effect in the animator's
// update, once a frame after all Update calls (as Unity evaluates animators between Update and LateUpdate):
// a state's time advances with game time, a cross-fade keeps the old state current for the transition, and
// entering a state calls its StateMachineBehaviours' OnStateEnter.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        private class State
        {
            public string name;
            public float length;
            public int shortNameHash;
            public int fullPathHash;
            public StateMachineBehaviour[] behaviours;
        }

        [Serializable]
        private class Layer
        {
            public string name;
            public List<State> states = new List<State>();
            public int current = -1;
            public float currentTime;
            public bool enterPending;
            public int next = -1;
            public float nextTime;
            public float transitionLeft;
            public bool hasRequest;
            public int requestState;
            public float requestTime;
            public float requestTransition;
        }

        private static readonly List<Animator> s_Active = new List<Animator>();

        [SerializeField]
        private List<Layer> m_Layers = new List<Layer>();

        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();

        static Animator()
        {
            Engine.AfterUpdate += UpdateAll;
            Engine.OnReset += s_Active.Clear;
        }

        private void OnEnable()
        {
            if (!s_Active.Contains(this))
                s_Active.Add(this);
        }

        private void OnDisable() => s_Active.Remove(this);

        private static void UpdateAll()
        {
            foreach (var animator in s_Active.ToArray())
                if (animator && animator.isActiveAndEnabled)
                    animator.Evaluate(Time.deltaTime);
        }

        // ---- stand-in only: the controller ----

        /// <summary>Stand-in only: adds a layer (index = order added) and returns its index.</summary>
        public int AddLayer(string name)
        {
            m_Layers.Add(new Layer { name = name });
            return m_Layers.Count - 1;
        }

        /// <summary>Stand-in only: adds a state of the given length in seconds to a layer (missing layers up to
        /// it are added as "Base Layer", "Layer 1", …). The first state of a layer is its default state.</summary>
        public void AddState(int layer, string name, float length, params StateMachineBehaviour[] behaviours)
        {
            while (m_Layers.Count <= layer)
                AddLayer(m_Layers.Count == 0 ? "Base Layer" : "Layer " + m_Layers.Count);
            var target = m_Layers[layer];
            target.states.Add(new State
            {
                name = name,
                length = length > 0f ? length : 1f,
                shortNameHash = StringToHash(name),
                fullPathHash = StringToHash(target.name + "." + name),
                behaviours = behaviours ?? new StateMachineBehaviour[0]
            });
            if (target.current < 0)
            {
                target.current = 0;
                target.currentTime = 0f;
                target.enterPending = true;
            }
        }

        // ---- layers ----

        public int layerCount => m_Layers.Count;

        /// <summary>The index of the layer with that name, or -1.</summary>
        public int GetLayerIndex(string layerName) => m_Layers.FindIndex(l => l.name == layerName);

        // ---- states ----

        /// <summary>Unity's name hash (CRC-32 of the UTF-8 name).</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex < 0 || layerIndex >= m_Layers.Count || m_Layers[layerIndex].current < 0)
                return default;
            var layer = m_Layers[layerIndex];
            return Info(layer.states[layer.current], layer.currentTime);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Request(stateNameHash, layer, normalizedTime, 0f, "Play");

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            CrossFade(StringToHash(stateName), normalizedTransitionDuration, layer, normalizedTimeOffset);

        /// <summary>Moves to the state over normalizedTransitionDuration × the current state's length.</summary>
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Request(stateHashName, layer, normalizedTimeOffset, normalizedTransitionDuration, "CrossFade");

        // The latest request on a layer in a frame wins, as in Unity.
        private void Request(int hash, int layerIndex, float normalizedTime, float normalizedTransition, string call)
        {
            for (int l = 0; l < m_Layers.Count; l++)
            {
                if (layerIndex >= 0 && l != layerIndex)
                    continue;
                var layer = m_Layers[l];
                int state = layer.states.FindIndex(s => s.shortNameHash == hash || s.fullPathHash == hash);
                if (state < 0)
                    continue;
                layer.hasRequest = true;
                layer.requestState = state;
                layer.requestTime = normalizedTime;
                layer.requestTransition = normalizedTransition;
                return;
            }
            Debug.LogWarning($"Animator.{call}: State could not be found");
        }

        private AnimatorStateInfo Info(State state, float time) =>
            new AnimatorStateInfo(state.fullPathHash, state.shortNameHash, state.length, time / state.length);

        private void Enter(int layerIndex, int state, float time)
        {
            var s = m_Layers[layerIndex].states[state];
            foreach (var behaviour in s.behaviours)
                if (behaviour)
                    behaviour.OnStateEnter(this, Info(s, time), layerIndex);
        }

        private void Evaluate(float deltaTime)
        {
            for (int l = 0; l < m_Layers.Count; l++)
            {
                var layer = m_Layers[l];
                if (layer.current < 0)
                    continue;
                bool advance = true;
                if (layer.enterPending)
                {
                    layer.enterPending = false;
                    advance = false;
                    Enter(l, layer.current, layer.currentTime);
                }
                if (layer.hasRequest)
                {
                    layer.hasRequest = false;
                    advance = false;
                    ApplyRequest(l, layer);
                }
                if (!advance)
                    continue;
                layer.currentTime += deltaTime;
                if (layer.next < 0)
                    continue;
                layer.nextTime += deltaTime;
                layer.transitionLeft -= deltaTime;
                if (layer.transitionLeft <= 0f)
                {
                    layer.current = layer.next;
                    layer.currentTime = layer.nextTime;
                    layer.next = -1;
                }
            }
        }

        private void ApplyRequest(int layerIndex, Layer layer)
        {
            var target = layer.states[layer.requestState];
            float currentLength = layer.states[layer.current].length;
            float transition = layer.requestTransition * currentLength;
            bool keepTime = float.IsNegativeInfinity(layer.requestTime);
            if (transition > 0f && !float.IsInfinity(transition) && !float.IsNaN(transition))
            {
                if (layer.next == layer.requestState && keepTime)
                    return;
                layer.next = layer.requestState;
                layer.nextTime = keepTime ? 0f : layer.requestTime * target.length;
                layer.transitionLeft = transition;
                Enter(layerIndex, layer.next, layer.nextTime);
                return;
            }
            if (keepTime && layer.next < 0 && layer.current == layer.requestState)
                return;
            layer.next = -1;
            layer.current = layer.requestState;
            layer.currentTime = keepTime ? 0f : layer.requestTime * target.length;
            Enter(layerIndex, layer.current, layer.currentTime);
        }

        // ---- parameters ----

        public void SetInteger(string name, int value) => _parameters[StringToHash(name)] = value;

        public int GetInteger(string name) => GetInteger(StringToHash(name));

        public int GetInteger(int id) => _parameters.TryGetValue(id, out var value) && value is int i ? i : 0;
    }
}
