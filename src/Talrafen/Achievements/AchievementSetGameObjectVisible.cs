/*
 * Keeps this object active only while the save game holds the configured achievement, rechecking
 * whenever the listener raises its change event.
 */
using UnityEngine;
using Talrafen.Achievements.Gameplay;
using Talrafen.Savegame;

namespace Talrafen.Achievements
{
	[AddComponentMenu("WWW/Achievement SetGameObjectVisible")]
	public class AchievementSetGameObjectVisible : MonoBehaviour
	{
		[SerializeField] private Achievement achievement;

		private void Awake()
		{
			AchievementListener.achievementChanged += OnChange;
			// Sets the initial state without waiting for an event.
			OnChange();
		}

		private void OnChange()
		{
			gameObject.SetActive(SaveGame.HasAchievement(achievement));
		}

		private void OnDestroy()
		{
			// Unsubscribes so the static event keeps no handler for a destroyed object.
			AchievementListener.achievementChanged -= OnChange;
		}
	}
}
