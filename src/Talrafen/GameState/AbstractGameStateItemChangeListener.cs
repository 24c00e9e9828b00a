using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Abstract game state item change listener.
	/// </summary>
	public abstract class AbstractGameStateItemChangeListener : MonoBehaviour, GameStateItemChangeListener
	{
		/// <summary>
		/// Raises the item change event.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <param name="state">State.</param>
		public abstract void OnItemChange(GameStateItem item, GameStateItem.State state);

		/// <summary>
		/// Raises the all items changed event.
		/// </summary>
		public abstract void OnAllItemsChanged();

		/// <summary>
		/// Raises the awake event.
		/// </summary>
		protected virtual void Awake()
		{
			GameStateItemChangeListeners.AddListener(this);
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		protected virtual void OnDestroy()
		{
			GameStateItemChangeListeners.RemoveListener(this);
		}
	}
}
