using UnityEngine;
using UnityEngine.Serialization;
using Talrafen.Util;

namespace Talrafen.GameState
{
    /// <summary>
    /// Game state change math operation.
    /// </summary>
    public abstract class GameStateChangeMathOperation : AbstractGameStateChangeListener
    {
        /// <summary>
        /// The value.
        /// </summary>
        [SerializeField] internal GameStateObject _value;

        /// <summary>
        /// The operation.
        /// </summary>
        [HideInInspector] [SerializeField] internal MathOperations _operation;

        /// <summary>
        /// The compare value.
        /// </summary>
        [HideInInspector] [SerializeField] internal int _compareValue;

        /// <summary>
        /// The then is visible.
        /// </summary>
        [SerializeField] private bool _thenIsVisible;

        /// <summary>
        /// Do the specified condition.
        /// </summary>
        /// <param name="condition">If set to <c>true</c> condition.</param>
        protected abstract void Do(bool condition);
        
        /// <summary>
        /// Raises the awake event.
        /// </summary>
        protected virtual void Awake()
        {
            Setup(_value);
        }
        
        /// <summary>
        /// Raises the start event.
        /// </summary>
        void Start()
        {
            OnChange();
        }

        /// <summary>
        /// Raises the change event.
        /// </summary>
        protected override void OnChange()
        {
            if(_operation.Do(
                GameState.Get(_value),
                _compareValue
            ))
            {
                Do(_thenIsVisible);
                return;
            }
            Do(!_thenIsVisible);
        }
    }
}
