using Talrafen.Episodes;
using UnityEngine.SceneManagement;

namespace Talrafen.SceneManagement
{
	/// <summary>
	/// Loads the scenes of the game.
	/// </summary>
	public static class SceneManagement
	{
		/// <summary>
		/// Loads a scene by its full name.
		/// </summary>
		/// <param name="sceneName">The name of the scene.</param>
		public static void LoadSceneDirect(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}

		/// <summary>
		/// Loads a scene of the current episode; the scene names are prefixed with the episode ID.
		/// </summary>
		/// <param name="index">The scene within the current episode.</param>
		public static void LoadScene(SceneIndex index)
		{
			LoadSceneDirect($"{EpisodeManager.CurrentEpisode.Id}_{index.ToSceneName()}");
		}
	}
}
