using System.Collections.Generic;

namespace Talrafen.GameState
{
	/// <summary>
	/// Listeners for changes of primitive game state values.
	/// </summary>
	internal static class GameStatePrimitiveChangeListeners
	{
		/// <summary>
		/// The listeners.
		/// </summary>
		static List<GameStateChangeListener> _listeners = new List<GameStateChangeListener>();

		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="listener">Listener.</param>
		internal static void AddListener(GameStateChangeListener listener)
		{
			_listeners.Add(listener);
		}

		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="listener">Listener.</param>
		internal static void RemoveListener(GameStateChangeListener listener)
		{
			_listeners.Remove(listener);
		}

		/// <summary>
		/// Notifies all listeners.
		/// </summary>
		internal static void Notify()
		{
			var listeners = _listeners.ToArray();
			for (var i = 0; i < listeners.Length; i++)
			{
				listeners[i].OnChange();
			}
		}
	}
}
