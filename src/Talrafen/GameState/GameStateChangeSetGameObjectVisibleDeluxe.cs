using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Talrafen.Util;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state change set game object logic deluxe.
	/// </summary>
	[AddComponentMenu("WWW/GameState SetObjectVisible Deluxe")]
    [DisallowMultipleComponent]
    public class GameStateChangeSetGameObjectVisibleDeluxe : AbstractGameStateChangeListener
    {
		/// <summary>
		/// Game state condition.
		/// </summary>
		[Serializable]
		internal class GameStateCondition
		{
			/// <summary>
			/// The value.
			/// </summary>
			[SerializeField] private GameStateObject _value;

			/// <summary>
			/// The operation.
			/// </summary>
			[SerializeField] private MathOperations _operation;

			/// <summary>
			/// The compare value.
			/// </summary>
			[SerializeField] private int _compareValue;

			/// <summary>
			/// The invert.
			/// </summary>
			[SerializeField] private bool _invert;

			/// <summary>
			/// Gets or sets the value.
			/// </summary>
			/// <value>The value.</value>
			public GameStateObject Value
			{
				get
				{
					return _value;
				}
				set
				{
					_value = value;
				}
			}

			/// <summary>
			/// Gets or sets the compare value.
			/// </summary>
			/// <value>The compare value.</value>
			public int CompareValue
			{
				get
				{
					return _compareValue;
				}
				set
				{
					_compareValue = value;
				}
			}

			/// <summary>
			/// Gets or sets the operation.
			/// </summary>
			/// <value>The operation.</value>
			public MathOperations Operation
			{
				get
				{
					return _operation;
				}
				set
				{
					_operation = value;
				}
			}

			/// <summary>
			/// Gets or sets a value indicating whether
			/// the result is inverted on `true`.
			/// </summary>
			/// <value><c>true</c> if invert; otherwise, <c>false</c>.</value>
			public bool Invert
			{
				get
				{
					return _invert;
				}
				set
				{
					_invert = value;
				}
			}
		}

		/// <summary>
		/// The values.
		/// </summary>
		[SerializeField] internal List<GameStateCondition> _values = new List<GameStateCondition>();

		/// <summary>
		/// The game object.
		/// </summary>
		[SerializeField] GameObject _gameObject;

		/// <summary>
		/// The then is visible.
		/// </summary>
		[SerializeField] bool _thenIsVisible;

		/// <summary>
		/// Modes for condition evaluation.
		/// </summary>
		internal enum ConditionsMode
		{
			ALL_TRUE,
			AT_LEAST_ONE
		}

		/// <summary>
		/// The mode.
		/// </summary>
		[SerializeField] internal ConditionsMode _mode;

		/// <summary>
		/// The invert.
		/// </summary>
		[SerializeField] bool _invert;

		/// <summary>
		/// The listeners.
		/// </summary>
		List<ChangeListener> _listeners = new List<ChangeListener>();
		
		/// <summary>
		/// Raises the awake event.
		/// </summary>
		void Awake()
		{
			Debug.Log("Awake Normal " + gameObject.name);
			if (_gameObject == null)
			{
				_gameObject = gameObject;
			}
			foreach(var condition in _values)
			{
				if (condition.Value == null)
				{
					continue;
				}
				_listeners.Add(InstantiateChangeListenerByType(condition.Value, this));
			}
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
           
            bool result = CheckAllConditions();

			if (_invert)
			{
				result = !result;
			}
			if(result)
			{
				Do(_thenIsVisible);
				return;
			}
			Do(!_thenIsVisible);
        }

		/// <summary>
		/// Check all conditions.
		/// </summary>
		private bool CheckAllConditions()
		{
			foreach (var condition in _values)
			{
				if (condition.Value == null)
				{
					continue;
				}
				bool result = condition.Operation.Do(
					GameState.Get(condition.Value),
					condition.CompareValue
				);
				if (condition.Invert)
				{
					result = !result;
				}
				if (result == false && _mode == ConditionsMode.ALL_TRUE)
				{
					return false;
				}

				if (result == true && _mode == ConditionsMode.AT_LEAST_ONE)
				{
					return true;
				}
			}
			return _mode == ConditionsMode.ALL_TRUE;
		}

		private void Do(bool condition)
		{
			Debug.Log("Normal " + gameObject.name);
			_gameObject.SetActive(condition);

        }
		
		protected override void OnDestroy()
		{
			foreach(var listener in _listeners)
			{
				listener.OnDestroy();
			}
			_listeners.Clear();
		}
    }
}
