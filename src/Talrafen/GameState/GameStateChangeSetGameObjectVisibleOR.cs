using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state change set game object or.
	/// </summary>
	[AddComponentMenu("WWW/GameState SetObjectVisible OR")]
    [DisallowMultipleComponent]
    public class GameStateChangeSetGameObjectVisibleOR : GameStateChangeMathOperation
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
			Debug.Log("Awake OR " + gameObject.name);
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
			Debug.Log("OR " + gameObject.name);

			_gameObject.SetActive(_gameObject.activeSelf || condition);
        }
    }
}
