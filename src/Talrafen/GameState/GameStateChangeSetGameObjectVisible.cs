using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state change set game object visible.
	/// </summary>
	[AddComponentMenu("WWW/GameState SetObjectVisible")]
    [DisallowMultipleComponent]
    public class GameStateChangeSetGameObjectVisible : GameStateChangeMathOperation
    {
		/// <summary>
		/// The game object.
		/// </summary>
		[SerializeField] GameObject _gameObject;

	    /// <summary>
	    /// Raises the awake event.
	    /// </summary>
	    void Awake()
	    {
	        base.Awake();
	        if (_gameObject == null)
	        {
	            _gameObject = gameObject;
	        }
	    }

		/// <summary>
		/// Do the specified condition.
		/// </summary>
		/// <param name="condition">If set to <c>true</c> condition.</param>
		protected override void Do(bool condition)
        {
            _gameObject.SetActive(condition);
        }
    }
}
