/*
 * Drives animator states per layer for a character and runs an optional callback when a requested
 * state finishes or is left. Awake finds the child Animator, sizes the per-layer arrays and
 * reorders the configured states by layer index. Start must follow it: it records each layer's
 * current state as a fallback, then reverts every layer. Play stores a callback per layer. Update
 * polls each layer that has a callback and fires it on completion or when the layer moves
 * elsewhere.
 */
using System;
using UnityEngine;

namespace Talrafen.Animation
{
    public class CharacterAnimation : MonoBehaviour
    {
        public Animator Animator => _animator;

        private Animator _animator;

        [SerializeField]
        private string[] _animationStates;
        [SerializeField]
        private string[] _animationLayers;

        /// <summary>
        /// These are short name hashes of each layer's state at Start, which Revert uses when no
        /// state name is configured for that layer.
        /// </summary>
        private int[] _defaultStateHashes;
        /// <summary>
        /// These arrays are indexed by layer and hold the pending callback, the requested state
        /// name, and whether that state has been seen running yet.
        /// </summary>
        private Action[] _onFinish;
        private string[] _currentId;
        private bool[] _hasPlayed;

        /// <summary>
        /// The duration is in seconds and is divided by the current state's length, because
        /// CrossFade takes a normalized duration.
        /// </summary>
        private const float TRANSIT_TIME = 0.25f;

        protected virtual void Awake()
        {
            Init();
        }

        protected virtual void Start()
        {
            SetupFallbackStates();
            Revert(true, false);
        }

        private void Init()
        {
            if (_animator == null)
            {
                _animator = GetComponentInChildren<Animator>();
                _onFinish = new Action[_animator.layerCount];
                _currentId = new string[_animator.layerCount];
                _hasPlayed = new bool[_animator.layerCount];
                // This replaces the serialized list with one entry per layer, so
                // _animationStates[k] names the state for layer k.
                _animationStates = AnimationUtility.CleanupAnimationStates(_animator, _animationLayers, _animationStates);
            }
        }

        private void SetupFallbackStates()
        {
            _defaultStateHashes = new int[_animator.layerCount];
            for (var k = 0; k < _animator.layerCount; k++)
            {
                _defaultStateHashes[k] = _animator.GetCurrentAnimatorStateInfo(k).shortNameHash;
            }
        }

        public virtual void Play(string id, int layer, Action onFinish = null, bool randomizeStart = false, bool fade = true)
        {
            // An empty id or out-of-range layer plays nothing but still invokes the callback at
            // once, so callers waiting on it are not left hanging.
            if (string.IsNullOrEmpty(id) || layer < 0 || layer >= _animator.layerCount)
            {
                onFinish?.Invoke();
                return;
            }

            // Any callback still pending on this layer fires now, before the new one overwrites
            // it.
            Finish(layer);
            _onFinish[layer] = onFinish;
            _currentId[layer] = id;
            // Update must see the new state running before it treats a different state as the end.
            _hasPlayed[layer] = false;

            var state = _animator.GetCurrentAnimatorStateInfo(layer);

            if (fade)
            {
                // Jumping the layer to its current state at its current time ends any transition
                // in progress before the new cross-fade starts.
                _animator.Play(state.shortNameHash, layer, state.normalizedTime);
                // For a 2-second current state, 0.25 / 2 = 0.125 of that state's length. A random
                // start offsets the target state to a random point.
                _animator.CrossFade(id, TRANSIT_TIME / state.length, layer, randomizeStart ? UnityEngine.Random.value : 0f);
            }
            else
            {
                _animator.Play(id, layer, randomizeStart ? UnityEngine.Random.value : 0f);
            }
        }

        /// <summary>
        /// Revert uses this hash-based variant for fallback states; it leaves the callback, id and
        /// played flag untouched.
        /// </summary>
        private void Play(int hash, int layer, bool randomizeStart = false, bool fade = true)
        {
            var state = _animator.GetCurrentAnimatorStateInfo(layer);

            if (fade)
            {
                _animator.CrossFade(hash, TRANSIT_TIME / state.length, layer, randomizeStart ? UnityEngine.Random.value : 0f);
            }
            else
            {
                _animator.Play(hash, layer, randomizeStart ? UnityEngine.Random.value : 0f);
            }
        }

        private void Update()
        {
            for (var k = 0; k < _animator.layerCount; k++)
            {
                if (_onFinish[k] != null)
                {
                    var state = _animator.GetCurrentAnimatorStateInfo(k);
                    if (state.IsName(_currentId[k]))
                    {
                        _hasPlayed[k] = true;
                        // Normalized time passes 1 after one full run of the state.
                        if (state.normalizedTime > 1)
                        {
                            Finish(k);
                        }
                    }
                    else if (_hasPlayed[k])
                    {
                        // The requested state was seen and the layer has since moved to another
                        // state, so the callback fires without waiting for completion.
                        Finish(k);
                    }
                }
            }
        }

        public void SetTalking(bool value)
        {
            // If there is no layer named Talk, GetLayerIndex returns -1 and Play only invokes its
            // (absent) callback.
            Play(value ? "RandomTalking" : "NotTalking", _animator.GetLayerIndex("Talk"));
        }

        private void Finish(int layer)
        {
            // The slot is cleared before invoking, so a callback that calls Play on this layer
            // keeps its new callback instead of having it wiped.
            var callback = _onFinish[layer];
            _onFinish[layer] = null;
            callback?.Invoke();
        }

        public virtual void Revert(bool randomizeStart = false, bool fade = true)
        {
            for (var k = 0; k < _animator.layerCount; k++)
            {
                // A configured state name takes priority; an empty entry falls back to the hash
                // captured in Start.
                if (k < _animationStates.Length && !string.IsNullOrEmpty(_animationStates[k]))
                {
                    Play(_animationStates[k], k, null, randomizeStart, fade);
                }
                else
                {
                    Play(_defaultStateHashes[k], k, randomizeStart, fade);
                }
            }
        }

        /// <summary>
        /// Unity calls this in the editor when the component is added or reset.
        /// </summary>
        private void Reset()
        {
            _animator = GetComponentInChildren<Animator>();
        }
    }
}
