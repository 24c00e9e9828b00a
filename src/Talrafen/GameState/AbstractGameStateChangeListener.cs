using UnityEngine;
using Talrafen.Mediabrowser;

namespace Talrafen.GameState
{
	/// <summary>
	/// Abstract game state change listener.
	/// </summary>
	public abstract class AbstractGameStateChangeListener : MonoBehaviour
	{
		/// <summary>
		/// The listener.
		/// </summary>
		ChangeListener _listener;

		/// <summary>
		/// Raises the change event.
		/// </summary>
		protected abstract void OnChange();

		/// <summary>
		/// Setup with the specified kind.
		/// </summary>
		/// <param name="kind">Kind.</param>
		protected void Setup(GameStateObject kind)
		{
			_listener = InstantiateChangeListenerByType(kind, this);
		}

		/// <summary>
		/// Instantiates the change listener by type.
		/// </summary>
		/// <returns>The change listener by type.</returns>
		/// <param name="kind">Kind.</param>
		/// <param name="callback">Callback.</param>
		protected static ChangeListener InstantiateChangeListenerByType(GameStateObject kind, AbstractGameStateChangeListener callback)
		{
			var type = kind.GetType();
			if (type == typeof(GameStateItem))
			{
				return new GameStateItemListener(callback);
			}
			if (type == typeof(GameStateQuest))
			{
				return new GameStateQuestListener(callback);
			}

			if (type == typeof(GameStateMediaBrowser))
			{
				return new GameStateMediaEntryListener(callback);
			}

			return new GameStateListener(callback);
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		protected virtual void OnDestroy()
		{
			_listener.OnDestroy();
			_listener = null;
		}

		/// <summary>
		/// Change listener.
		/// </summary>
		protected abstract class ChangeListener
		{
			/// <summary>
			/// The callback.
			/// </summary>
			protected readonly AbstractGameStateChangeListener callback;

			/// <summary>
			/// Raises the destroy event.
			/// </summary>
			public abstract void OnDestroy();

			/// <summary>
			/// Initializes a new instance of the <see cref="AbstractGameStateChangeListener"/> 
			/// change listener.
			/// </summary>
			/// <param name="callback">Callback.</param>
			protected ChangeListener(AbstractGameStateChangeListener callback)
			{
				this.callback = callback;
			}
		}

		/// <summary>
		/// Game state listener.
		/// </summary>
		class GameStateListener : ChangeListener, GameStateChangeListener
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="AbstractGameStateChangeListener"/> 
			/// change listener.
			/// </summary>
			/// <param name="callback">Callback.</param>
			public GameStateListener(AbstractGameStateChangeListener callback) : base(callback)
			{
				GameStatePrimitiveChangeListeners.AddListener(this);
			}

			/// <summary>
			/// Raises the change event.
			/// </summary>
			public void OnChange()
			{
				callback.OnChange();
			}

			/// <summary>
			/// Raises the destroy event.
			/// </summary>
			public override void OnDestroy()
			{
				GameStatePrimitiveChangeListeners.RemoveListener(this);
			}
		}

		/// <summary>
		/// Game state item listener.
		/// </summary>
		class GameStateItemListener : ChangeListener, GameStateItemChangeListener
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="AbstractGameStateChangeListener"/> 
			/// change listener.
			/// </summary>
			/// <param name="callback">Callback.</param>
			public GameStateItemListener(AbstractGameStateChangeListener callback) : base(callback)
			{
				GameStateItemChangeListeners.AddListener(this);
			}

			/// <summary>
			/// Raises the item change event.
			/// </summary>
			/// <param name="item">Item.</param>
			/// <param name="state">State.</param>
			public void OnItemChange(GameStateItem item, GameStateItem.State state)
			{
				callback.OnChange();
			}

			/// <summary>
			/// Raises the all items changed event.
			/// </summary>
			public void OnAllItemsChanged()
			{
				callback.OnChange();
			}

			/// <summary>
			/// Raises the destroy event.
			/// </summary>
			public override void OnDestroy()
			{
				GameStateItemChangeListeners.RemoveListener(this);
			}
		}

		/// <summary>
		/// Game state quest listener.
		/// </summary>
		class GameStateQuestListener : ChangeListener, GameStateQuestChangeListener
		{				
			/// <summary>
			/// Initializes a new instance of the <see cref="AbstractGameStateChangeListener"/> 
			/// change listener.
			/// </summary>
			/// <param name="callback">Callback.</param>
			public GameStateQuestListener(AbstractGameStateChangeListener callback) : base(callback)
			{
				GameStateQuestChangeListeners.AddListener(this);
			}

			/// <summary>
			/// Raises the destroy event.
			/// </summary>
			public override void OnDestroy()
			{
				GameStateQuestChangeListeners.RemoveListener(this);
			}

			/// <summary>
			/// Raises the quest change event.
			/// </summary>
			/// <param name="quest">Quest.</param>
			/// <param name="status">Status.</param>
			public void OnQuestChange(GameStateQuest quest, GameStateQuest.Status status)
			{
				callback.OnChange();
			}

			/// <summary>
			/// Raises the all quests changed event.
			/// </summary>
			public void OnAllQuestsChanged()
			{
				callback.OnChange();
			}
		}
		
		class GameStateMediaEntryListener : ChangeListener, GameStateMediaEntryChangeListener
		{				
			public GameStateMediaEntryListener(AbstractGameStateChangeListener callback) : base(callback)
			{
				GameStateMediaEntryChangeListeners.AddListener(this);
			}

			public override void OnDestroy()
			{
				GameStateMediaEntryChangeListeners.RemoveListener(this);
			}

			public void OnMediaBrowserEntry(GameStateMediaBrowser mediaBrowserEntry, GameStateMediaBrowser.Status status)
			{
				callback.OnChange();
			}
		}
	}
}
