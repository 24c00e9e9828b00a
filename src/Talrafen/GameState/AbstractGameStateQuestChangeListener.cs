using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Abstract game state quest change listener.
	/// </summary>
	public abstract class AbstractGameStateQuestChangeListener : MonoBehaviour, GameStateQuestChangeListener
	{
		/// <summary>
		/// Raises the quest change event.
		/// </summary>
		/// <param name="quest">Quest.</param>
		/// <param name="status">Status.</param>
		public abstract void OnQuestChange(GameStateQuest quest, GameStateQuest.Status status);

		/// <summary>
		/// Raises the all quests changed event.
		/// </summary>
		public abstract void OnAllQuestsChanged();

		/// <summary>
		/// Raises the awake event.
		/// </summary>
		protected virtual void Awake()
		{
			GameStateQuestChangeListeners.AddListener(this);
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		protected virtual void OnDestroy()
		{
			GameStateQuestChangeListeners.RemoveListener(this);
		}
	}
}
